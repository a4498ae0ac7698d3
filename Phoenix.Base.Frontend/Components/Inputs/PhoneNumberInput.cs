/*
 * Edits a PhoneNumber by combining a country-code dropdown and a text box inside one div. Each
 * child reports only its own part. The handlers build a fresh PhoneNumber from the stored value
 * plus the changed part, then pass it to RaiseChangeAsync with the child's ByUser flag. Focus,
 * blur and key presses from the text box are forwarded to the base input's raise methods without
 * being awaited. Setting Value from outside also raises a change, but only when the new value
 * differs from the stored one.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Utility;
using Phoenix.Common.Data;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;

namespace Phoenix.Base.Frontend.Components.Inputs;

public class PhoneNumberInput : Input<PhoneNumber>
{
	private PhoneNumber _value = new PhoneNumber();
	
	[Parameter]
	public string? TestId { get; set; }

	[Parameter]
	public override PhoneNumber Value {
		get => _value;
		set 
		{
			// Assigning the value already held returns early, so a parent that passes back what it
			// received does not raise another change.
			if (_value == value) return;
			_value = value;
			// A property setter cannot await, so the change event is started and left to finish on
			// its own.
			RaiseChangeAsync(value).AndForget();
		}
	}

	[Parameter]
	public bool IsDisabled {  get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{ 
		#line (1,2)-(40,1) 24 "Components/Inputs/PhoneNumberInput.razor"

		// ClassName follows the fixed class, so a caller can add its own styling to the wrapper.
		List<string> classList = new List<string>() { "phone-number-input", ClassName };

	#line default
	#line hidden

		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", StyleUtility.Join(
		#nullable restore
		#line (32,41)-(32,57) 24 "Components/Inputs/PhoneNumberInput.razor"
		  classList

		#line default
		#line hidden
		#nullable disable
		));
		__builder.AddAttribute(2, "data-testid", 
		#nullable restore
		#line (32,71)-(32,78) 24 "Components/Inputs/PhoneNumberInput.razor"
          TestId

		#line default
		#line hidden
		#nullable disable
		);
		__builder.AddAttribute(3, "b-7fzq900aao");
		__builder.OpenComponent<PhoneCodeSelect>(4);
		__builder.AddComponentParameter(5, "Value", (
#nullable restore
#line (33,30)-(33,67) 25 "Components/Inputs/PhoneNumberInput.razor"
Value.CountryCode

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(6, "OnChange", (Microsoft.AspNetCore.Components.EventCallback<InputChangeEventArgs<CountryCode>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<InputChangeEventArgs<CountryCode>>(this, 
#nullable restore
#line (33,79)-(33,123) 25 "Components/Inputs/PhoneNumberInput.razor"
           HandleCountryCodeChangedAsync

#line default
#line hidden
#nullable disable
		));
		// Only the dropdown receives IsDisabled. The text box below gets IsReadOnly alone, so a
		// disabled input still leaves the number editable unless it is also read-only.
		__builder.AddComponentParameter(7, "IsDisabled", (
#nullable restore
#line (33,134)-(33,154) 25 "Components/Inputs/PhoneNumberInput.razor"
                IsDisabled

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(8, "IsReadOnly", (
#nullable restore
#line (33,165)-(33,185) 25 "Components/Inputs/PhoneNumberInput.razor"
                IsReadOnly

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(9, "TestId", "phone-code-select");
		__builder.CloseComponent();
		__builder.AddMarkupContent(10, "\n\n\t");
		__builder.OpenComponent<TextInput>(11);
		// The text box shows only Number. The prefix is kept in the value but not displayed.
		__builder.AddComponentParameter(12, "Value", (
#nullable restore
#line (35,20)-(35,41) 27 "Components/Inputs/PhoneNumberInput.razor"
        Value.Number

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(13, "TestId", "phone-number-input");
		__builder.AddComponentParameter(14, "IsReadOnly", (
#nullable restore
#line (36,33)-(36,53) 28 "Components/Inputs/PhoneNumberInput.razor"
                IsReadOnly

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(15, "OnChange", (Microsoft.AspNetCore.Components.EventCallback<InputChangeEventArgs<string>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<InputChangeEventArgs<string>>(this, 
#nullable restore
#line (37,18)-(37,47) 29 "Components/Inputs/PhoneNumberInput.razor"
           HandleNumberChangeAsync

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(16, "OnFocus", (Microsoft.AspNetCore.Components.EventCallback)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
#nullable restore
#line (38,17)-(38,36) 30 "Components/Inputs/PhoneNumberInput.razor"
          OnInputFocused

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(17, "OnBlur", (Microsoft.AspNetCore.Components.EventCallback)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
#nullable restore
#line (39,16)-(39,34) 31 "Components/Inputs/PhoneNumberInput.razor"
         OnInputBlurred

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(18, "OnKeyPress", (Microsoft.AspNetCore.Components.EventCallback<InputKeyEventArgs>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<InputKeyEventArgs>(this, 
#nullable restore
#line (40,20)-(40,41) 32 "Components/Inputs/PhoneNumberInput.razor"
           OnInputKeyPressed

#line default
#line hidden
#nullable disable
		));
		__builder.CloseComponent();
		__builder.CloseElement();
	}

	#pragma warning restore 1998
	async Task HandleNumberChangeAsync(InputChangeEventArgs<string> args)
	{
		// A new PhoneNumber is built instead of changing the old one in place, so the object sent
		// with an earlier change stays as it was. The country code and prefix carry over
		// unchanged.
		_value = new PhoneNumber()
		{
			CountryCode = _value.CountryCode,
			Prefix = _value.Prefix,
			Number = args.Value
		};
		await RaiseChangeAsync(_value, args.ByUser);
	}

	async Task HandleCountryCodeChangedAsync(InputChangeEventArgs<CountryCode> args)
	{
		_value = new PhoneNumber()
		{
			CountryCode = args.Value,
			Prefix = CountryData.countryDataList.First(x => x.CountryCode == args.Value).PhonePrefix,
			Number = _value.Number
		};
		await RaiseChangeAsync(_value, args.ByUser);
	}

	void OnInputFocused()
	{
		// These forwarders return at once, and the raised focus, blur and key events finish
		// without being awaited.
		RaiseFocusAsync().AndForget();
    }

	void OnInputBlurred()
	{
        RaiseBlurAsync().AndForget();
    }

	void OnInputKeyPressed(InputKeyEventArgs args)
	{
		RaiseKeyPressAsync(args.Key).AndForget();
	}
}
