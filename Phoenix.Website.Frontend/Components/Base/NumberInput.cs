/*
 * Keeps a decimal and the text shown for it in step. A value set from outside is formatted into
 * the text. Typed text is corrected and regrouped by NumberTypingAssist, stripped of spaces and
 * group separators, and parsed in the current culture. Typed text stays as the user wrote it until
 * blur, which reformats it, and each accepted change goes to RaiseChangeAsync.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Utility;

namespace Phoenix.Website.Frontend.Components.Base
{
	/// <summary>
	/// A decimal amount typed as text, grouped as the user types (the decimal form of the base library's IntegerInput).
	/// </summary>
	public class NumberInput : StringInput<decimal>
	{
		/// <summary>
		/// Groups thousands, keeps at least one whole digit and at most two decimals, and drops
		/// trailing zeros; with no provider it follows the current culture, so in en-US 1234.5
		/// shows as "1,234.5" and 1234.567 as "1,234.57".
		/// </summary>
		private const string Format = "#,0.##";

		private decimal value;
		private string valueAsString = "";
		private readonly NumberTypingAssist numberTypingAssist = new();

		[Parameter]
		public override decimal Value
		{
			get => value;
			set
			{
				// Equal values are ignored: after typing "12." the stored value is already 12, so
				// a parent passing 12 back does not rewrite the text to "12" and drop the point
				// just typed.
				if (value == this.value)
					return;

				this.value = value;
				valueAsString = value == 0 ? "" : value.ToString(Format);
				StateHasChanged();

				// Not awaited, and raised with false where the typing path passes true.
				RaiseChangeAsync(value, false).AndForget();
			}
		}

		[Parameter] public string? TestId { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", StyleUtility.Join("input", "string-input", "number-input", IconPath != "" ? "has-icon" : "", ClassName));
			builder.AddAttribute(2, "data-testid", TestId);
			if (IconPath != "")
			{
				builder.OpenComponent<Image>(3);
				builder.AddComponentParameter(4, "ClassName", "input-icon");
				builder.AddComponentParameter(5, "Src", IconPath);
				builder.AddComponentParameter(6, "Width", "20");
				builder.AddComponentParameter(7, "Height", "20");
				builder.CloseComponent();
			}
			builder.OpenElement(8, "input");
			builder.AddAttribute(9, "type", "text");
			builder.AddAttribute(10, "inputmode", "decimal");
			builder.AddAttribute(11, "placeholder", PlaceholderText);
			builder.AddAttribute(12, "readonly", IsReadOnly);
			builder.AddAttribute(13, "autofocus", AutoFocus);
			builder.AddAttribute(14, "onfocus", EventCallback.Factory.Create(this, RaiseFocusAsync));
			builder.AddAttribute(15, "onblur", EventCallback.Factory.Create(this, HandleBlurAsync));
			builder.AddAttribute(16, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, args => RaiseKeyPressAsync(args.Key)));
			builder.AddAttribute(17, "value", valueAsString);
			builder.AddAttribute(18, "oninput", EventCallback.Factory.CreateBinder(this, SetValueAsStringAsync, valueAsString));
			builder.SetUpdatesAttributeName("value");
			builder.AddElementReferenceCapture(19, reference => inputElement = reference);
			builder.CloseElement();
			builder.CloseElement();
		}

		private async Task SetValueAsStringAsync(string? newValueAsString)
		{
			newValueAsString = numberTypingAssist.AutoCorrectDecimalAndGroupingSeparators(newValueAsString ?? "");
			newValueAsString = numberTypingAssist.RegroupIfNeeded(valueAsString, newValueAsString);

			var digits = newValueAsString.Replace(" ", "").Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, "");
			decimal newValue = 0;
			// Empty text and a lone "-" count as 0, so the box can be cleared or a negative number
			// started. Any other text that does not parse returns here before anything is stored.
			// In en-US, "12,345.6" strips to "12345.6" and gives 12345.6.
			if (digits != "" && digits != "-" && !decimal.TryParse(digits, NumberStyles.Number, CultureInfo.CurrentCulture, out newValue))
				return;

			// The fields are set directly rather than through Value, so the typed text is kept as
			// typed and the setter's reformat and unawaited raise are skipped.
			value = newValue;
			valueAsString = newValueAsString;

			await RaiseChangeAsync(newValue, true);
		}

		private async Task HandleBlurAsync()
		{
			// Reformats unless the box is empty at zero: "-" becomes "0", "12." becomes "12", and
			// 1234.567 shows as "1,234.57" while the value keeps its three decimals.
			if (valueAsString != "" || value != 0)
				valueAsString = value.ToString(Format);

			await RaiseBlurAsync();
		}
	}
}
