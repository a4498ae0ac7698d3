/*
 * Combines a country phone-code dropdown with a tel Input and keeps a shared PhoneNumber in step
 * with both. When the user picks a country, Value changes, its code and prefix are copied into
 * Phone, focus moves to the number box through JS interop, and the number handler runs again.
 * Typing runs the same handler, which validates prefix plus number, sets PhoneNumberField and
 * reports both through OnChange. Value defaults to the entry whose CountryCode is 840.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Data;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Enums;
using Input = Phoenix.Website.Frontend.Components.Base.Input;

namespace Phoenix.Website.Frontend.Components.Forms;

public class OldPhoneNumberInput : ComponentBase
{
	/// <summary>
	/// This reference is captured during render and passed to the focus interop. It is null until
	/// the first render.
	/// </summary>
	private Input _inputRef;

	[Inject] protected IJSRuntime JSRuntime { get; set; }

	/// <summary>
	/// First throws if countryDataList has no entry with this code.
	/// </summary>
	[Parameter] public CountryData Value { get; set; } = CountryData.countryDataList.First(x => (int) x.CountryCode == 840);

	[Parameter] public EventCallback<CountryCode> OnPhoneCodeNumberChanged { get; set; }

	[Parameter] public string ClassName { get; set; } = "";

	/// <summary>
	/// Both handlers change this object in place, so a parent that passed its own instance sees the
	/// updates even before OnChange fires.
	/// </summary>
	[Parameter] public PhoneNumber Phone { get; set; } = new();

	[Parameter] public EventCallback<(PhoneNumber Phone, FormState PhoneNumberField)> OnChange { get; set; }

	[Parameter] public bool IsListingFlow { get; set; }

	[Parameter] public FormState PhoneNumberField { get; set; } = FormState.Normal;

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<PhoneCodeSelect>(0);
		__builder.AddComponentParameter(1, "ClassName", "flex-0 " + ClassName);
		__builder.AddComponentParameter(2, "Value", Value.CountryCode);
		__builder.AddComponentParameter(3, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<CountryCode>>(this, HandleCountryDataSelectedAsync));
		__builder.AddComponentParameter(4, "TestId", "phone-code-dropdown");
		__builder.CloseComponent();
		__builder.AddMarkupContent(5, "\n");
		__builder.OpenComponent<Input>(6);
		__builder.AddComponentParameter(7, "ClassName", "no-icon");
		__builder.AddComponentParameter(8, "TestId", "phone-number-input");
		__builder.AddComponentParameter(9, "Type", "tel");
		__builder.AddComponentParameter(10, "Placeholder", "Phone number");
		__builder.AddComponentParameter(11, "Id", "phoneNumber");
		__builder.AddComponentParameter(12, "Value", Phone.Number);
		__builder.AddComponentParameter(13, "OnChange", EventCallback.Factory.Create<string>(this, HandleOldPhoneNumberInputAsync));
		__builder.AddComponentParameter(14, "FormState", PhoneNumberField);
		// Error text is sent only in the Error state. Every other state clears it.
		__builder.AddComponentParameter(15, "ErrorText", PhoneNumberField == FormState.Error ? "Not a valid phone number." : "");
		__builder.AddComponentReferenceCapture(16, reference => _inputRef = (Input) reference);
		__builder.CloseComponent();
	}

	private async Task HandleCountryDataSelectedAsync(InputChangeEventArgs<CountryCode> args)
	{
		// Changes not made by the user, such as the dropdown taking its value from Value, are
		// ignored. They do not notify the parent, move focus or revalidate.
		if (!args.ByUser)
		{
			return;
		}

		// The parent hears about the new code before Value and Phone are updated here.
		await OnPhoneCodeNumberChanged.InvokeAsync(args.Value);

		// First throws if the chosen code has no entry in countryDataList.
		CountryData countryData = CountryData.countryDataList.First(cd => cd.CountryCode == args.Value);
		Value = countryData;

		Phone.CountryCode = Value.CountryCode;
		Phone.Prefix = Value.PhonePrefix;

		// This renders the new country before focus moves, so the dropdown and the input already
		// reflect it.
		StateHasChanged();

		// Focus on the phone number textbox on country code selected by user
		await JSRuntime.InvokeVoidAsync("Interop.Input.Focus", _inputRef.GetRef());

		// The number already typed is validated again against the new prefix, so the same digits
		// can change between valid and invalid.
		await HandleOldPhoneNumberInputAsync(Phone.Number);
	}

	private async Task HandleOldPhoneNumberInputAsync(string value)
	{
		Phone.CountryCode = Value.CountryCode;
		Phone.Prefix = Value.PhonePrefix;
		Phone.Number = value;

		// Validation checks prefix and number joined as one string, not the number alone.
		bool validationResult = ValidationUtility.IsPhoneNumberValid(Phone.Prefix + Phone.Number);

		// In the listing flow a valid number shows Normal instead of Success. An invalid number
		// shows Error in both flows.
		if (IsListingFlow)
		{
			PhoneNumberField = validationResult ? FormState.Normal : FormState.Error;
		}

		else
		{
			PhoneNumberField = validationResult ? FormState.Success : FormState.Error;
		}

		// A blank or whitespace number always ends as Normal, whatever the validation said, so an
		// empty box never shows an error.
		if (string.IsNullOrWhiteSpace(Phone.Number))
		{
			PhoneNumberField = FormState.Normal;
		}

		// The parent receives the same Phone instance together with the state just computed.
		await OnChange.InvokeAsync((Phone, PhoneNumberField));
	}
}
