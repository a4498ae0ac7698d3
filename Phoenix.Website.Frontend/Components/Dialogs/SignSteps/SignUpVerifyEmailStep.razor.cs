/*
 * Sends an email-verification message when the step opens, if EmailService allows it, and shows
 * busy and failure state while sending. It then waits for user updates; once the email address is
 * verified, it records analytics and invokes OnVerified. isBusy starts true, so the first render
 * shows the step as busy until either a send finishes or sending is not allowed.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public partial class SignUpVerifyEmailStep : IDisposable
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
    protected EmailService EmailService { get; set; }

    [Inject]
    private MetaPixelService MetaPixelService { get; set; }

    [Inject]
    private GoogleAnalyticsService GoogleAnalyticsService { get; set; }

    #endregion

    #region Private Properties

    /// <summary>
    /// Starts true so nothing can act before LoadLastEmailAsync has decided whether to send.
    /// </summary>
    private bool isBusy = true;
    private bool hasEmailFailed;

    #endregion

    #region Public Events

    protected async override Task OnInitializedAsync()
    {
        // Subscribed before the await so updates that arrive during loading are not missed.
        UserService.OnUpdate += UserService_OnUpdate;

        await EmailService.LoadLastEmailAsync();

        if(EmailService.CanSend == true)
        {
            // Fire-and-forget lets initialization finish, and SendEmailAsync requests its own
            // render when done.
            SendEmailAsync().AndForget();
        }
        else
        {
            isBusy = false;
        }
    }

    protected override void OnAfterRender(bool firstRender)
    {
        if(firstRender == true)
        {
            MetaPixelService.TrackCustom("InitiateVerifyEmail");
            GoogleAnalyticsService.Track("verify_email_start");
        }
    }

    #endregion

    #region IDisposable

    public void Dispose()
    {
        UserService.OnUpdate -= UserService_OnUpdate;
    }

    #endregion

    #region Request Methods

    private async Task SendEmailAsync()
    {
        isBusy = true;
        bool success = await EmailService.SendVerificationEmailAsync();
        // Reflects only the latest attempt, so a later successful send clears an earlier failure.
        hasEmailFailed = !success;
        isBusy = false;
        StateHasChanged();
    }

    #endregion

    #region EventHandlers

    private async Task HandleSkipClick()
    {
        await OnSkipClicked.InvokeAsync();
    }

    private void UserService_OnUpdate()
    {
        // Rendering comes first so the view refreshes on every update, even when the user is null.
        StateHasChanged();

        if(UserService.User == null)
        {
            return;
        }

        if(UserService.User.IsEmailAddressVerified == true)
        {
            MetaPixelService.TrackCustom("VerifyEmail");
            GoogleAnalyticsService.Track("verify_email_complete");

            if(UserService.IsVerifiedBidder() == true)
            {
                MetaPixelService.TrackCustom("BecomeBidder");
                GoogleAnalyticsService.Track("become_bidder");
            }

            OnVerified.InvokeAsync().AndForget();
        }
    }

    #endregion

}
