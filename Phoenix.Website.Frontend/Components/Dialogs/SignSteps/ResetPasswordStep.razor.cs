using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using System.Web;

namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public partial class ResetPasswordStep : ComponentBase
{
	/// <summary>
	/// A property for storing the user's new password.
	/// </summary>
	private string NewPassword { get; set; } = null!;

	/// <summary>
	/// A property for storing the user's confirmation of the new password.
	/// </summary>
	private string? ConfirmNewPassword { get; set; }

	/// <summary>
	/// A property for checking whether the password is valid.
	/// </summary>
	private bool IsPasswordValid { get; set; }

	/// <summary>
	/// A property for checking whether the passwords match.
	/// </summary>
	private bool IsPasswordsMatch { get; set; }

	/// <summary>
	/// A property for storing the Alert Type.
	/// </summary>
	private AlertType AlertType { get; set; }

	/// <summary>
	/// An event callback for the component to maintain its state and perform post reset password actions.
	/// </summary>
	[Parameter]
	public EventCallback OnPasswordReset { get; set; }

	/// <summary>
	/// A property for the UserService component.
	/// </summary>
	[Inject]
	protected UserService UserService { get; set; } = null!;

	/// <summary>
	/// A property for the Navigation Manager.
	/// </summary>
	[Inject]
	public NavigationManager NavigationManager { get; set; } = null!;

	/// <summary>
	/// A property for the Alert service component.
	/// </summary>
	[Inject]
	protected AlertService AlertService { get; set; } = null!;

	/// <summary>
	/// A property for the logger.
	/// </summary>
	[Inject]
	public ILogger<ResetPasswordStep> Logger { get; set; } = null!;

	/// <summary>
	/// A method for handling change of the new password.
	/// </summary>
	/// <param name="value">New password</param>
	private void HandleNewPasswordInput(string value)
	{
		NewPassword = value;

		// Both flags are recomputed on every change, so editing the first field after the
		// confirmation still updates the match flag.
		IsPasswordValid = ValidationUtility.IsPasswordValid(NewPassword);
		IsPasswordsMatch = NewPassword == ConfirmNewPassword;
	}

	/// <summary>
	/// A method for handling change in the confirme password input.
	/// </summary>
	/// <param name="value">Confrim password</param>
	private void HandleConfirmPasswordInput(string value)
	{
		// The match flag stays false unless the two values are equal. Each mismatching keystroke
		// raises the alert again.
		IsPasswordsMatch = false;
		ConfirmNewPassword = value;

		if (NewPassword != ConfirmNewPassword)
		{
			ShowAlert(AlertType.Error, "The passwords you entered do not match.");

			return;
		}

		IsPasswordsMatch = true;
	}

	/// <summary>
	/// A property for the busy indicator.
	/// </summary>
	private bool IsBusy { get; set; }

	/// <summary>
	/// A property for storing the FormState of NewPasswordField.
	/// </summary>
	private FormState NewPasswordField { get; set; }

	/// <summary>
	/// A property for storing the FormState of ConfirmNewPasswordField.
	/// </summary>
	private FormState ConfirmNewPasswordField { get; set; }

	/// <summary>
	/// A method for handling reset password.
	/// </summary>
	/// <returns>A task that represents an asynchornous operation.</returns>
	private async Task HandleResetPasswordClicked()
	{
		// Both fields are flagged before returning, so both empty fields show an error together.
		NewPasswordField = string.IsNullOrEmpty(NewPassword) ? FormState.Error : FormState.Default;
		ConfirmNewPasswordField = string.IsNullOrEmpty(ConfirmNewPassword) ? FormState.Error : FormState.Default;

		if (string.IsNullOrEmpty(NewPassword) || string.IsNullOrEmpty(ConfirmNewPassword))
		{
			return;
		}

		// Uses flags set by the input handlers. An invalid or mismatched password stops here
		// without any new message.
		if (!IsPasswordsMatch
			|| !IsPasswordValid)
		{
			return;
		}

		// Extracting the reset password token from url
		Uri url = new(NavigationManager.Uri);
		// The token comes from the "reset-password-token" query parameter. If the parameter is
		// absent, null is passed on.
		var query = System.Web.HttpUtility.ParseQueryString(url.Query);
		var resetPasswordToken = query.Get("reset-password-token");

		ResetPasswordDto resetPasswordDto = new()
		{
			NewPassword = NewPassword,
			ResetPasswordToken = resetPasswordToken!
		};

		IsBusy = true;
		var result = await UserService.ResetPasswordAsync(resetPasswordDto);
		IsBusy = false;

		// On failure the full exception is logged and the user sees only a generic message.
		if (result.Exception != null)
		{
			ShowAlert(AlertType.Error, "Sorry, something went wrong. Please try again later.");

			Logger.LogError("Failed to proceed with resetting password due to exception:\n{Exception}", result.Exception);

			return;
		}

		// The parent is notified before the success alert is added. In SignDialog this closes the
		// dialog.
		await OnPasswordReset.InvokeAsync();

		AlertService.Add(AlertType.Success, "Your password has been reset successfully.");
	}

	/// <summary>
	/// A method for handling when a key is pressed down, specifically the 'Enter' key to trigger reset.
	/// </summary>
	/// <param name="args">Key event arguments.</param>
	/// <returns>A task representing an asynchronous operation.</returns>
	private async Task HandleKeyDown(KeyboardEventArgs args)
	{
		// Enter does nothing while a reset request is in progress.
		if (args.Key == "Enter" && !IsBusy)
		{
			await HandleResetPasswordClicked();
		}
	}

	/// <summary>
	/// A method for showing an alert.
	/// </summary>
	/// <param name="type">Type of the message, for styling.</param>
	/// <param name="message">Informative Message.</param>
	private void ShowAlert(AlertType type, string message)
	{
		AlertType = type;
		AlertMessage = message;
		StateHasChanged();
	}

	/// <summary>
	/// A method for hiding the alert.
	/// </summary>
	private void HideAlert()
	{
		AlertMessage = "";
		StateHasChanged();
	}

	/// <summary>
	/// A property for storing the alert's message.
	/// </summary>
	private string AlertMessage { get; set; } = "";
}
