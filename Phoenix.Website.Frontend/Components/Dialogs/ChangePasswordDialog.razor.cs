/*
 * Runs a password-change form inside a DialogFrame: three password inputs, a strength view for the
 * new password, an inline alert bar and a submit button. Each input handler stores its value and
 * then calls IsButtonActive, which keeps IsDisabled in step with the three fields. Submitting by
 * button click or by Enter in any input sends a ChangePasswordDto through UserService. A failed
 * result shows an inline error and leaves the dialog open. Success posts a global alert and clears
 * IsVisible. Hide wipes the entered values and disables the button again, so the next opening
 * starts with an empty form.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Frontend.Components.Dialogs;

public class ChangePasswordDialog : Dialog<bool>
{
    [Inject]
    protected UserService UserService { get; set; } = default!;
    
    [Inject]
    protected AlertService AlertService { get; set; } = default!;

    [Inject]
    protected Clients.AuthClient AuthClient { get; set; } = default!;    
    
    [Inject]
    private TimerService TimerService { get; set; } = default!;

    [Inject]
    public ILogger<ChangePasswordDialog> Logger { get; set; } = default!;

    private string CurrentPassword { get; set; } = "";
    private string NewPassword { get; set; } = "";
    private string ConfirmNewPassword { get; set; } = "";
    
    private AlertType AlertType { get; set; } = default!;
    private string AlertMessage { get; set; } = "";

    /// <summary>
    /// Starts true so nothing can be submitted until every field is filled in validly.
    /// HandleChangePasswordAsync also reads it, because the Enter path does not go through the
    /// button.
    /// </summary>
    private bool IsDisabled { get; set; } = true;
    
    private bool IsBusy { get; set; } = false;

    /// <summary>
    /// Cached result of ValidationUtility for NewPassword. It is recomputed only when the
    /// new-password field changes.
    /// </summary>
    private bool IsPasswordValid { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogFrame>(0);
        builder.AddComponentParameter(1, "For", this);
        builder.AddComponentParameter(2, "Size", DialogSize.Large);
        builder.AddComponentParameter(3, "TestId", "change-password-dialog");
        builder.AddAttribute(4, "Body", (RenderFragment)(body =>
        {
            body.AddMarkupContent(5, "<h3>Change password</h3>");
            body.AddMarkupContent(6, "<p>Change your EVTARO Cars account password</p>");
            body.OpenElement(7, "div");
            body.AddAttribute(8, "class", "row justify-content-center align-items-center");

            body.OpenElement(9, "div");
            body.AddAttribute(10, "class", "col-12 col-md-6");
            body.OpenElement(11, "div");
            body.AddAttribute(12, "class", "form-grid one-column w-auto gap-2 p-0");
            // Each call gets its own outer sequence number (13, 14, 15), and the helper wraps its
            // content in a region, so the inner numbers 0 to 9 can repeat across calls.
            AddPasswordInput(body, 13, "current-password-input", "Current password", "currentPassword", HandleCurrentPasswordInput);
            AddPasswordInput(body, 14, "new-password-input", "New password", "newPassword", HandleNewPasswordInput);
            AddPasswordInput(body, 15, "confirm-password-input", "Confirm password", "confirmPassword", HandleConfirmNewPasswordInput);
            body.CloseElement();
            body.CloseElement();

            body.OpenElement(16, "div");
            body.AddAttribute(17, "class", "col-12 col-md-6 password-strength-wrapper");
            body.OpenComponent<PasswordStrengthView>(18);
            // The strength view receives whatever NewPassword holds at render time, and each
            // change handler updates it first.
            body.AddComponentParameter(19, "Password", NewPassword);
            body.CloseComponent();
            body.CloseElement();

            body.OpenElement(20, "div");
            body.AddAttribute(21, "class", "col-12");
            body.OpenComponent<AlertBar>(22);
            body.AddComponentParameter(23, "ClassName", "modal-alert mt-4");
            body.AddComponentParameter(24, "Type", AlertType);
            body.AddComponentParameter(25, "Message", AlertMessage);
            body.AddComponentParameter(26, "OnXClicked", EventCallback.Factory.Create(this, HideAlert));
            body.CloseComponent();
            body.OpenComponent<Button>(27);
            body.AddComponentParameter(28, "ClassName", "dark mt-4");
            body.AddComponentParameter(29, "TestId", "change-password-button");
            body.AddComponentParameter(30, "IsDisabled", IsDisabled);
            body.AddComponentParameter(31, "Text", "Change password");
            body.AddComponentParameter(32, "OnClick", EventCallback.Factory.Create(this, HandleChangePasswordAsync));
            body.AddComponentParameter(33, "IsBusy", IsBusy);
            body.CloseComponent();
            body.CloseElement();

            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void AddPasswordInput(RenderTreeBuilder builder, int sequence, string testId, string placeholder, string id, Action<string> onChange)
    {
        // OpenRegion starts a fresh sequence-number scope, which lets the same literal numbers
        // below be reused for each input.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-item");
        builder.OpenComponent<PasswordInput>(2);
        builder.AddComponentParameter(3, "ClassName", "label");
        builder.AddComponentParameter(4, "TestId", testId);
        builder.AddComponentParameter(5, "Type", "password");
        // Pressing Enter in any of the three fields submits, and the entered string is ignored.
        builder.AddComponentParameter(6, "OnPressedEnter", EventCallback.Factory.Create<string>(this, HandleChangePasswordAsync));
        builder.AddComponentParameter(7, "Placeholder", placeholder);
        builder.AddComponentParameter(8, "Id", id);
        builder.AddComponentParameter(9, "OnChange", EventCallback.Factory.Create(this, onChange));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void HandleCurrentPasswordInput(string value)
    {
        CurrentPassword = value;
        IsButtonActive();
    }

    private void HandleNewPasswordInput(string value)
    {
        NewPassword = value;
        // Only the new password is checked for strength. The current and confirm fields feed
        // IsButtonActive alone.
        IsPasswordValid = ValidationUtility.IsPasswordValid(NewPassword);
        IsButtonActive();
    }

    private void HandleConfirmNewPasswordInput(string value)
    {
        ConfirmNewPassword = value;
        IsButtonActive();
    }

    private async Task HandleChangePasswordAsync()
    {
        // The old alert is cleared first, so a stale message disappears even when Enter is pressed
        // on an incomplete form that the next check rejects.
        HideAlert();
        
        // This check is required because OnPressedEnter reaches here whatever the button's state
        // is.
        if (IsDisabled)
        {
            return;
        }
        
        var dto = new ChangePasswordDto
        {
            Email = UserService.User.Email,
            CurrentPassword = CurrentPassword,
            NewPassword = NewPassword,
            ExecutedTime = TimerService.Now.ToLocalTime()
        };

        // Set before the await so the button can render as busy while the request is pending. Each
        // path below sets it back to false.
        IsBusy = true;
        var updatePasswordResult = await UserService.ChangePasswordAsync(dto);

        // The result signals failure by a non-null Exception. A WrongPasswordException gets a
        // specific message, every other exception gets the generic one, and both are logged.
        if (updatePasswordResult.Exception is not null)
        {
            IsBusy = false;
            switch (updatePasswordResult.Exception)
            {
                case WrongPasswordException:
                    ShowAlert(AlertType.Error, "The current password is incorrect.");
                    break;
                default:
                    ShowAlert(AlertType.Error, "Sorry, something went wrong. Please try again later.");
                    break;
            }

            Logger.LogError("Failed to proceed with changing password due to exception:\n{Exception}", updatePasswordResult.Exception);
            
            return;
        }
        
        IsBusy = false;
        
        // Success is reported through AlertService rather than the inline bar, because the dialog
        // is closed on the next line.
        AlertService.Add(AlertType.Success, "Your password was changed successfully.");
        IsVisible = false;
    }
    
    /// <summary>
    /// StateHasChanged makes the alert appear at once, even in the middle of a handler.
    /// </summary>
    private void ShowAlert(AlertType type, string message)
    {
        AlertType = type;
        AlertMessage = message;
        StateHasChanged();
    }

    /// <summary>
    /// Only the message is cleared. AlertType keeps its last value until the next ShowAlert.
    /// </summary>
    private void HideAlert()
    {
        AlertMessage = "";
        StateHasChanged();
    }

    /// <summary>
    /// Resets the fields and flags before base.Hide, so the next opening starts with the button
    /// disabled.
    /// </summary>
    protected override void Hide()
    {
        HideAlert();
        
        CurrentPassword = "";
        NewPassword = "";
        ConfirmNewPassword = "";
        IsPasswordValid = false;
        IsDisabled = true;
        
        base.Hide();
    }

    /// <summary>
    /// Despite its name, it returns nothing and only sets IsDisabled. For example, a non-empty
    /// current password, a valid new "Abc12345!" and a confirm of "Abc12345" fail the ordinal
    /// Equals check, so the button stays disabled. The current password is only checked for being
    /// non-empty.
    /// </summary>
    private void IsButtonActive()
    {
        if (!IsPasswordValid 
            || !NewPassword.Equals(ConfirmNewPassword)
            || CurrentPassword.Length == 0)
        {
            IsDisabled = true;
            return;
        }

        IsDisabled = false;
    }
}
