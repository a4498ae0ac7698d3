/*
 * Edits a distance as a number plus a unit (km, mi, and optionally hours) and reports each change
 * through the base input's change event. The typed text is kept in valueAsString apart from the
 * parsed value, so partial text can stay on screen while the number updates. Each keystroke goes
 * through PreFormat and then TryParse, and only parsable text replaces the value. On blur,
 * PostFormat rewrites the text from the value using Format. Clicking a unit keeps the number and
 * swaps only the unit.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Phoenix.Base.Frontend.Utility;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using System.Threading.Tasks;
using Phoenix.Base.Shared;
using Phoenix.Common.Enums;

namespace Phoenix.Base.Frontend.Components.Inputs;
/// <summary>
/// A specialized input component for entering distances
/// </summary>
public class DistanceInput : StringInput<VehicleUsage>
{
	/// <summary>
	/// Added as a bare attribute to every element built here so that the component's scoped styles
	/// match them.
	/// </summary>
	private const string CssScope = "b-jh4297lyt6";

	/// <summary>
	/// Gets or sets the test ID attribute for the input element, used for testing purposes.
	/// </summary>
	[Parameter] public string? TestId { get; set; }
	/// <summary>
	/// When true, a third option "h" is rendered so the usage can be entered in hours as well as km
	/// or mi.
	/// </summary>
	[Parameter] public bool ShowsHours { get; set; }
	/// <summary>
	/// Gets or sets the decimal format string used to display the input value. If not set,
	/// the default format is "#,0.#############################".
	/// </summary>
	[Parameter] public string Format { get; set; } = "#,0.#############################";

	/// <summary>
	/// Gets or sets the value of the input.
	/// </summary>
	[Parameter]
	public override VehicleUsage Value {
		get { return value; }
		set {
			// Returning early on an equal value avoids reformatting the text and raising a change
			// when a parent re-renders with the same value.
			if (this.value == value) return;
			this.value = value;
			// An empty old text makes PostFormat show nothing for a zero value, so the placeholder
			// stays visible; 1234.5 becomes "1,234.5" under an en-US culture.
			valueAsString = PostFormat("", this.value.Value);
			StateHasChanged();
			// The false flag marks this as a programmatic change, unlike user edits and unit
			// clicks, which pass true.
			RaiseChangeAsync(value, false).AndForget();
		}
	}
	private string valueAsString = "";
	/// <summary>
	/// Starts as zero kilometres, which is rendered as an empty field.
	/// </summary>
	private VehicleUsage value = new VehicleUsage(0.0M, VehicleUsageUnit.Km);

	/// <summary>
	/// A helper class for automatically correcting and formatting number typing.
	/// </summary>
	/// <remarks>
	/// This class encapsulates logic for auto-correcting decimal and grouping separators
	/// and reformatting the input if needed during number entry.
	/// </remarks>
	private NumberTypingAssist numberTypingAssist = new NumberTypingAssist();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		var classNames = new List<string> { "input", "distance-input", ClassName };
		if (IconPath != "")
			classNames.Add("has-icon");

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", StyleUtility.Join(classNames));
		builder.AddAttribute(2, "data-testid", TestId);
		builder.AddAttribute(3, CssScope);

		builder.OpenElement(4, "input");
		builder.AddAttribute(5, "type", "text");
		builder.AddAttribute(6, "placeholder", PlaceholderText);
		builder.AddAttribute(7, "readonly", IsReadOnly);
		builder.AddAttribute(8, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, HandleFocusAsync));
		builder.AddAttribute(9, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, HandleBlurAsync));
		builder.AddAttribute(10, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyPressAsync));
		builder.AddAttribute(11, "value", valueAsString);
		// Fires on every keystroke; a null event value is treated as an empty string, which parses
		// to zero.
		builder.AddAttribute(12, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, args => SetValueAsStringAsync(args.Value as string ?? "")));
		// Tells the renderer that the oninput handler updates the value attribute, so the render
		// tree tracks what the browser already shows.
		builder.SetUpdatesAttributeName("value");
		builder.AddAttribute(13, CssScope);
		builder.AddElementReferenceCapture(14, reference => inputElement = reference);
		builder.CloseElement();
		builder.AddMarkupContent(15, "\n\n\t");

		builder.OpenElement(16, "div");
		builder.AddAttribute(17, "class", "options");
		builder.AddAttribute(18, CssScope);

		builder.OpenElement(19, "div");
		// Only the option matching the current unit gets the active class.
		builder.AddAttribute(20, "class", "option-item " + (value.Unit == VehicleUsageUnit.Km ? "active" : ""));
		builder.AddAttribute(21, "data-testid", "option-km-for-mileage");
		builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleKmClickAsync));
		builder.AddAttribute(23, CssScope);
		builder.AddContent(24, "km");
		builder.CloseElement();
		builder.AddMarkupContent(25, "\n        ");

		builder.OpenElement(26, "div");
		builder.AddAttribute(27, "class", "option-item " + (value.Unit == VehicleUsageUnit.Mi ? "active" : ""));
		builder.AddAttribute(28, "data-testid", "option-mi-for-mileage");
		builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMiClickAsync));
		builder.AddAttribute(30, CssScope);
		builder.AddContent(31, "mi");
		builder.CloseElement();

		if (ShowsHours)
		{
			builder.OpenElement(32, "div");
			builder.AddAttribute(33, "class", "option-item " + (value.Unit == VehicleUsageUnit.Hrs ? "active" : ""));
			builder.AddAttribute(34, "data-testid", "option-h-for-mileage");
			builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleHClickAsync));
			builder.AddAttribute(36, CssScope);
			builder.AddContent(37, "h");
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.CloseElement();
	}

	protected override void OnAfterRender(bool firstRender)
	{
		// Focus is requested only once, after the first render, when the element reference exists.
		if (firstRender && AutoFocus)
			inputElement.FocusAsync();
	}

	private async Task SetValueAsStringAsync(string newValueAsString)
	{
		// Separators are corrected first and regrouping then compares the old and new text, so the
		// parser sees the tidied text.
		newValueAsString = PreFormat(valueAsString, newValueAsString);
		// Unparsable text leaves both value and valueAsString unchanged, and no change is raised.
		if (!TryParse(newValueAsString, out decimal newValue)) return;

		// Only the number changes; the selected unit is kept.
		value = new VehicleUsage(newValue, value.Unit);
		valueAsString = newValueAsString;
		await RaiseChangeAsync(value, true);
	}

	private async Task HandleFocusAsync()
	{
		await RaiseFocusAsync();
	}

	/// <summary>
	/// Handles the blur event of the input field.
	/// </summary>
	private async Task HandleBlurAsync()
	{
		// Reformats the typed text from the parsed value, e.g. "1234,5" in a comma-decimal culture
		// becomes "1.234,5" there, while a blank field holding zero stays blank.
		valueAsString = PostFormat(valueAsString, value.Value);
		await RaiseBlurAsync();
	}
	private async Task HandleKeyPressAsync(KeyboardEventArgs args)
	{
		await RaiseKeyPressAsync(args.Key);
	}

	private async Task HandleKmClickAsync()
	{
		// Read-only inputs ignore unit clicks, since a plain div has no readonly attribute.
		if (IsReadOnly) return;
		value = new VehicleUsage(this.value.Value, VehicleUsageUnit.Km);
		await RaiseChangeAsync(value, true);
	}
	private async Task HandleMiClickAsync()
	{
		if (IsReadOnly) return;
		value = new VehicleUsage(this.value.Value, VehicleUsageUnit.Mi);
		await RaiseChangeAsync(value, true);
	}
	private async Task HandleHClickAsync()
	{
		if (IsReadOnly) return;
		value = new VehicleUsage(this.value.Value, VehicleUsageUnit.Hrs);
		await RaiseChangeAsync(value, true);
	}

	private string Correct(string newValueAsString)
	{
		if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == "," && CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator != ".")
			newValueAsString = newValueAsString.Replace(".", ",");
		return newValueAsString;
	}

	protected virtual string PreFormat(string oldValueAsString, string newValueAsString)
	{
		newValueAsString = numberTypingAssist.AutoCorrectDecimalAndGroupingSeparators(newValueAsString);
		// Virtual so that derived inputs can change how text is adjusted while typing.
		newValueAsString = numberTypingAssist.RegroupIfNeeded(oldValueAsString, newValueAsString);
		return newValueAsString;
	}

	protected virtual string PostFormat(string newValueAsString, decimal newValue)
	{
		// Only an empty text together with zero stays empty; a typed "0" still formats to "0".
		if (newValueAsString == "" && newValue == 0.0M)
			return "";
		// Formats with the current culture, so group and decimal separators follow the user's
		// locale.
		return newValue.ToString(Format);
	}
	private bool TryParse(string newValueAsString, out decimal newValue)
	{
		newValueAsString = newValueAsString.Replace(" ", "");

		// An empty field or a lone minus sign counts as zero so the user can clear the field or
		// start a negative number.
		if (newValueAsString == "" || newValueAsString == "-")
		{
			newValue = 0.0M;
			return true;
		}

		if (newValueAsString.StartsWith(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
			newValueAsString.Insert(0, "0");
		else if (newValueAsString.StartsWith("-" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
			newValueAsString.Insert(1, "0");
		// A trailing decimal separator gets a zero so mid-typing text such as "12," in a comma
		// culture is read as 12.0.
		if (newValueAsString.EndsWith(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
			newValueAsString += "0";

		// Parses with the current culture's number format, matching the separators used for
		// display.
		return decimal.TryParse(newValueAsString, out newValue);
	}
}
