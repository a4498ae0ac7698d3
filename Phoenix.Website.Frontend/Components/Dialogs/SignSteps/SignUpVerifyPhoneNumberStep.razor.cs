/*
 * Sends a phone verification code when the step opens, at most once every 30 seconds across every
 * instance. It forwards verification and skip events to the parent and shows error messages as
 * alerts.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public partial class SignUpVerifyPhoneNumberStep : ComponentBase
{

    #region Parameters

    [Parameter]
    public EventCallback OnVerified { get; set; }

    [Parameter]
    public EventCallback OnSkipClicked { get; set; }

    [Parameter]
    public bool CanSkip { get; set; }

    #endregion

    #region Injections

    [Inject]
    protected UserService UserService { get; set; }

    [Inject]
    private TimerService TimerService { get; set; }


    #endregion

    #region Private Properties

    private string AlertMessage { get; set; } = "";
    private AlertType AlertType { get; set; }
    /// <summary>
    /// Static, so the throttle is shared by every instance. Its default value, DateTime.MinValue,
    /// lets the first send through.
    /// </summary>
    private static DateTime lastSend;

    #endregion

    #region Public Events

    protected async override Task OnInitializedAsync()
    {
        // Example: after a send at t=0s, reopening at t=20s gives 20s, which is not over 30, so
        // nothing is sent. Reopening at t=31s sends again.
        if(UserService.User?.Phone != null && TimerService.Now - lastSend > TimeSpan.FromSeconds(30))
        {
            // Set before the await so another instance starting while this send is pending is
            // still throttled.
            lastSend = TimerService.Now;
            await UserService.SendVerificationPhoneAsync(UserService.User.Phone);
        }
    }

   
    #endregion

    #region EventHandlers

    private async Task HandlePhoneNumberVerifiedAsync()
    {
        await OnVerified.InvokeAsync();
    }

    private async Task HandleSkipClick()
    {
        await OnSkipClicked.InvokeAsync();
    }

    /// <summary>
    /// Contains no await, so it runs synchronously and always shows the message as an Error alert.
    /// </summary>
    private async Task HandleErrorMessage(string message)
    {
        ShowAlert(AlertType.Error, message);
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

}
