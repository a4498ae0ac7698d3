/*
 * Lets a user request a password reset link by email. HandleEmailInput rechecks the address on
 * each input and sets IsEmailValid and the field's visual state. HandleForgotPasswordAsync calls
 * AuthClient only when IsEmailValid is true. It reports an unknown email apart from other failures
 * and sets IsResetLink on success. The Enter key starts that request without awaiting it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Shared.Exceptions;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public partial class ForgotPasswordStep : ComponentBase
{
    #region Properties

    private string Email { get; set; }

    private bool IsEmailValid { get; set; } = false;

    private FormState EmailField { get; set; }

    private string AlertMessage { get; set; } = string.Empty;

    private AlertType AlertType { get; set; } = AlertType.None;

    private bool IsBusy { get; set; }

    private bool IsResetLink { get; set; }

    [Parameter]
    public EventCallback OnSignInClicked { get; set; }

    [Parameter]
    public EventCallback ModalOk { get; set; }

    [Parameter]
    public EventCallback ModalCancel { get; set; }

    [Inject]
    protected AuthClient AuthClient { get; set; }

    [Inject]
    protected ILogger<ForgotPasswordStep> Logger { get; set; }

    #endregion
    #region Methods

    private EmailAddressAttribute emailAddressAttribute = new();

    /// <summary>
    /// Validity is reset first, so an earlier valid value cannot leave the flag true. Non-empty
    /// input is marked Error until ValidationUtility accepts it, which switches the field to
    /// Success. Empty input leaves EmailField at its previous state.
    /// </summary>
    private void HandleEmailInput(string value)
    {
        IsEmailValid = false;
        Email = value;

        if (!string.IsNullOrEmpty(value))
        {
            EmailField = FormState.Error;
        }

        if (ValidationUtility.IsEmailValid(value))
        {
            EmailField = FormState.Success;
            IsEmailValid = true;
        }
    }

    private async Task HandleForgotPasswordAsync()
    {
        // The request is skipped until the current input has passed validation.
        if (!IsEmailValid)
        {
            return;
        }

        IsBusy = true;

        var dto = new ForgotPasswordDto()
        {
            Email = Email
        };

        var result = await AuthClient.ForgotPasswordAsync(dto);

        // EmailNotFoundException must be tested before the general exception branch, which would
        // otherwise catch it with the generic message.
        if (result.Exception is EmailNotFoundException)
        {
            ShowAlert(AlertType.Error, "Email was not found.");
            Logger.LogError("Failed to process forgotten password due to exception:\n{Exception}", result.Exception);
            IsBusy = false;
            StateHasChanged();

            return;
        }
        else if (result.Exception != null)
        {
            ShowAlert(AlertType.Error, "Sorry, something went wrong. Please try again later.");
            Logger.LogError("Failed to process forgotten password due to exception:\n{Exception}", result.Exception);
            IsBusy = false;
            StateHasChanged();
            return;
        }

        // IsResetLink is set only when the request returned no exception.
        IsResetLink = true;
        IsBusy = false;
        StateHasChanged();
    }

    private void ShowAlert(AlertType type, string message)
    {
        AlertType = type;
        AlertMessage = message;
        StateHasChanged();
    }

    private void HideAlert()
    {
        AlertMessage = "";
        StateHasChanged();
    }
    #endregion
    #region Event Handlers

    private void HandleKeyDown(KeyboardEventArgs args)
    {
        if (args.Key != "Enter") return;
        // The task is started without awaiting, so the key handler returns immediately while the
        // request runs.
        HandleForgotPasswordAsync().AndForget();
    }

    #endregion
}
