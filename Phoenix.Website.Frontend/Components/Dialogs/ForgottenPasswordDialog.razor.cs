/*
 * Dialog that sets a new password using a reset token. The input and key handlers store both
 * password fields and recompute IsDisabled through IsButtonActive. HandleChangePasswordAsync, run
 * on submit or on Enter, sends a ResetPasswordDto through UserService. On failure it shows an
 * inline alert. On success it sets Result to true, posts a success alert, closes the dialog and
 * navigates to the root page. A dialog opened without a token closes at once with Result false.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public partial class ForgottenPasswordDialog : Dialog<bool>
{
	[Parameter]
	public string Token { get; set; }

	[Parameter]
	public string NewPassword { get; set; } = "";

	[Parameter]
	public string ConfirmPassword { get; set; } = "";

	private AlertType AlertType { get; set; }

	private string AlertMessage { get; set; } = "";

	private bool IsPasswordValid { get; set; }

	private bool IsDisabled { get; set; } = true;

	private bool IsBusy { get; set; }

	[Inject]
	protected AlertService AlertService { get; set; }

	[Inject]
	protected UserService UserService { get; set; }

	[Inject]
	protected NavigationManager NavManager { get; set; }

	[Inject]
	private TimerService TimerService { get; set; }

	protected override void OnInitialized()
	{
		// Checked only once, at initialization, and only when the dialog starts visible, so a
		// missing token closes it before the user can type.
		if (IsVisible && string.IsNullOrWhiteSpace(Token))
		{
			AlertService.Add(AlertType.Error, "Invalid token.");
			Result = false;
			IsVisible = false;
		}
	}

	private async Task HandleChangePasswordAsync()
	{
		HideAlert();

		// IsDisabled starts true, so Enter pressed before any valid, matching input does nothing
		// beyond clearing the alert.
		if (IsDisabled)
		{
			return;
		}

		var dto = new ResetPasswordDto
		{
			ExecutedTime = TimerService.Now.ToLocalTime(),
			NewPassword = NewPassword,
			ResetPasswordToken = Token
		};
		IsBusy = true;

		var response = await UserService.ResetPasswordAsync(dto);

		if (response.Exception != null)
		{
			IsBusy = false;
			ShowAlert(AlertType.Error, "There was an error while changing the password. Please try again");
			return;
		}

		IsBusy = false;
		Result = true;
		AlertService.Add(AlertType.Success, "Password is changed. You can login");
		IsVisible = false;
		// replace: true replaces the current history entry, so going back does not return to the
		// token page.
		NavManager.NavigateTo("/", forceLoad: false, replace: true);
	}

	private void HandleNewPasswordInput(string value)
	{
		NewPassword = value;
		// Validity is recomputed only when the new password changes; editing the confirmation
		// alone reuses the last result.
		IsPasswordValid = ValidationUtility.IsPasswordValid(NewPassword);
		IsButtonActive();
	}

	private void HandleConfirmPasswordInput(string value)
	{
		ConfirmPassword = value;
		IsButtonActive();
	}

	private void ShowAlert(AlertType type, string message)
	{
		AlertType = type;
		AlertMessage = message;
		StateHasChanged();
	}
	
	/// <summary>
	/// Enables submission only when all three conditions hold. For example, a valid password with a
	/// confirmation that differs by one character leaves IsDisabled true. A blank token also keeps
	/// it disabled even when the passwords match.
	/// </summary>
	private void IsButtonActive()
	{
		if (!IsPasswordValid || NewPassword != ConfirmPassword || string.IsNullOrWhiteSpace(Token))
		{
			IsDisabled = true;
			return;
		}

		IsDisabled = false;
	}

	private void HideAlert()
	{
		AlertMessage = "";
		StateHasChanged();
	}

	private void HandleKeyDown(KeyboardEventArgs args)
	{
		// Recomputed on every key press before the Enter check, so Enter acts on the current field
		// values.
		IsButtonActive();

		if (args.Key != "Enter")
		{
			return;
		}
		
		// The send is started without being awaited, so the key handler returns at once while the
		// request runs.
		HandleChangePasswordAsync()
			.AndForget();
	}
}
