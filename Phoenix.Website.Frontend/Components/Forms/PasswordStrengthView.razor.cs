/*
 * Shows a password-rule checklist for the Password parameter. The setter runs CheckValidity only
 * when the incoming value differs from the stored one, so re-renders with an unchanged password do
 * no work. CheckValidity gets five flags from ValidationUtility.CheckPasswordConditions and stores
 * them all. Only the length flag is rendered, as the "active" class on the single list item, and
 * only that flag decides IsPasswordValid.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Shared.Utility;

namespace Phoenix.Website.Frontend.Components.Forms;

public class PasswordStrengthView : Microsoft.AspNetCore.Components.ComponentBase
{
	private string password;

	[Parameter]
	public string Password
	{
		get
		{
			return password;
		}
		set
		{
			// NOTE: Check valid on only when it is changed.
			if (password != value)
			{
				password = value;
				CheckValidity();
			}
		}
	}

	bool IsLengthValid { get; set; }
	bool IsUpperCaseValid { get; set; }
	bool IsLowercaseValid { get; set; }
	bool IsNumberValid { get; set; }
	bool IsSpecialSymbolValid { get; set; }
	bool IsPasswordValid { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "tips p-0 align-items-start");
		__builder.AddAttribute(2, "b-2x63qp0z6q");
		__builder.OpenElement(3, "ul");
		__builder.AddAttribute(4, "class", "m-0 text-size");
		__builder.AddAttribute(5, "b-2x63qp0z6q");
		__builder.OpenElement(6, "li");
		__builder.AddAttribute(7, "class", IsLengthValid ? "active" : "");
		__builder.AddAttribute(8, "b-2x63qp0z6q");
		__builder.AddContent(9, "must be at least 12 characters");
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();
	}

	void CheckValidity()
	{
		(bool Length, bool UpperCase, bool LowerCase, bool Number, bool SpecialSymbol) validPasswordResult = ValidationUtility.CheckPasswordConditions(Password);

		// The flag is reset first, so a password that stops meeting the length rule ends up
		// invalid.
		IsPasswordValid = false;

		IsLengthValid = validPasswordResult.Length;
		IsUpperCaseValid = validPasswordResult.UpperCase;
		IsLowercaseValid = validPasswordResult.LowerCase;
		IsNumberValid = validPasswordResult.Number;
		IsSpecialSymbolValid = validPasswordResult.SpecialSymbol;

		// Only length decides validity here. The case, number and symbol flags are stored but do
		// not affect IsPasswordValid.
		if (IsLengthValid)
		{
			IsPasswordValid = true;
		}

		StateHasChanged();
	}
}
