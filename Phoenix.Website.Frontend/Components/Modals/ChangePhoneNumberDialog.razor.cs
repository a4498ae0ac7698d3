using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Common.Types;
using Phoenix.Common.Data;
using Phoenix.Common.Enums;

namespace Phoenix.Website.Frontend.Components.Modals;
public partial class ChangePhoneNumberDialog : Dialog<bool>
{
	[Inject] protected UserService UserService { get; set; }
	[Inject] protected AlertService AlertService { get; set; }

	private bool IsPhoneNumberValid { get; set; }
	private bool IsBusy { get; set; }
	private FormState PhoneNumberField { get; set; }
	private AlertType AlertType { get; set; }
	private string AlertMessage { get; set; } = "";
	private PhoneNumber Phone { get; set; } = new() { CountryCode = CountryCode.UnitedStates, Prefix = "+1" };
	protected override void Hide()
	{
		HideAlert();
		// Restores the US defaults so the next opening starts blank.
		ResetState();
		base.Hide();
	}
	private void ResetState()
	{
		IsPhoneNumberValid = false;
		IsBusy = false;
		PhoneNumberField = FormState.Normal;
		Phone = new()
		{
			CountryCode = CountryCode.UnitedStates, // Default country code
			Prefix = "+1"                        // Default prefix for the US
		};
	}

	protected override void Show()
	{
		base.Show();
		// Reset on every show so closing without saving reports false.
		Result = false;
	}

	private void HandlePhoneNumberChange((PhoneNumber phoneNumber, FormState inputFormState) value)
	{
		Phone.CountryCode = value.phoneNumber.CountryCode;
		Phone.Prefix = value.phoneNumber.Prefix;
		// Whitespace-only input is stored as "" so the check below treats it as empty.
		Phone.Number = !string.IsNullOrWhiteSpace(value.phoneNumber.Number) ? value.phoneNumber.Number : "";
		PhoneNumberField = value.inputFormState;
		// The number is only valid when it is non-empty and the input did not report Error.
		if (!string.IsNullOrEmpty(Phone.Number) && value.inputFormState != FormState.Error)
		{
			IsPhoneNumberValid = true;
		}
		else
		{
			IsPhoneNumberValid = false;
		}
	}

	private void LoadPhoneNumber()
	{
		Phone = UserService.User.Phone;
		StateHasChanged();
	}

	private async Task HandleChangePhoneNumberClickAsync()
	{
		// The Enter key also reaches here, so this guard must block invalid numbers on both paths.
		if (!IsPhoneNumberValid)
		{
			return;
		}
		// Leading zeros are dropped before sending, e.g. "0123456" becomes "123456"; an entry of
		// only zeros becomes empty.
		Phone.Number = Phone.Number.TrimStart('0');
		// Create DTO
		UserDto user = new()
		{
			Phone = Phone
		};


		// User change phone
		IsBusy = true;
		var res = await UserService.ChangePhoneNumberAsync(user);
		IsBusy = false;

		if (res.Exception != null)
		{
			// On failure the dialog stays open and keeps the entered number.
			ShowAlert(AlertType.Error, "Something went wrong. Please try again later");
			return;
		}

		AlertService.Add(AlertType.Success, "Your phone number was changed successfully.");
		LoadPhoneNumber();
		Result = true;
		IsVisible = false;
	}

	private void ShowAlert(AlertType type, string message)
	{
		AlertType = type;
		AlertMessage = message;
	}
	private void HideAlert() => AlertMessage = "";
	private async Task HandleKeyDownAsync(KeyboardEventArgs args)
	{
		if (args.Key != "Enter")
		{
			return;
		}
		await HandleChangePhoneNumberClickAsync();
	}
}
