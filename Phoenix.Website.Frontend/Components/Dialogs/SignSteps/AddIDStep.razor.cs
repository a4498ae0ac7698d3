/*
 * Runs an identity-verification step in a dialog: a user who is already Approved gets OnSuccess at
 * once, and no handlers are subscribed. Otherwise the step subscribes to window messages and timer
 * ticks, and may request a verification session whose URL is stored for rendering. Window messages
 * from the verification origin are parsed, and their event type decides whether OnSuccess or
 * OnError fires. Timer ticks poll the user's approval status as a second way to detect approval.
 * Dispose removes both subscriptions.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

public partial class AddIDStep : IDisposable
{

    #region Parameters

    [Parameter]
    public EventCallback OnSkipClicked { get; set; }

    [Parameter]
    public EventCallback OnSuccess { get; set; }

    [Parameter]
    public EventCallback OnError { get; set; }

    [Parameter]
    public bool CanSkip { get; set; }

    [Parameter]
    public bool ShowTryAgain { get; set; } = true; 

    #endregion

    #region Injections

    [Inject]
    protected UserService UserService { get; set; }

    [Inject]
    protected IdentityVerificationService IdentityVerificationService { get; set; }

    [Inject]
    protected IDOMWindowService DOMWindowService { get; set; }

    [Inject]
    protected ILogger<AddIDStep> Logger { get; set; }

    [Inject]
    private TimerService TimerService { get; set; }

    [Inject]
    private MetaPixelService MetaPixelService { get; set; }

    [Inject]
    private GoogleAnalyticsService GoogleAnalyticsService { get; set; }

    #endregion

    #region Private Properties

    private string URL { get; set; } = "";

    #endregion

    #region Public Events

    protected override void OnInitialized()
    {
        // Returning here leaves both handlers unsubscribed, and removing a delegate that was never
        // added, as Dispose does, is a no-op for C# events.
        if(UserService.User?.IdvApprovalStatus == IDVApprovalStatus.Approved)
        {
            OnSuccess.InvokeAsync().AndForget();
            return;
        }

        DOMWindowService.OnMessage += DOMWindowService_OnMessage;
        TimerService.OnTick += HandleTimeTick;

        // If ShowTryAgain is true and the status is Rejected or PartiallyApproved, no session is
        // created until HandleTryAgain runs. With no user, both inequalities are true, so a
        // session is still requested.
        if(ShowTryAgain == false || (UserService.User?.IdvApprovalStatus != IDVApprovalStatus.Rejected && UserService.User?.IdvApprovalStatus != IDVApprovalStatus.PartiallyApproved))
        {
            LoadAsync().AndForget();
        }
    }

    protected override void OnAfterRender(bool firstRender)
    {
        if(firstRender == true)
        {
            MetaPixelService.TrackCustom("InitiateVerifyID");
            GoogleAnalyticsService.Track("verify_id_start");
        }
    }

    #endregion

    #region IDisposable

    public void Dispose()
    {
        DOMWindowService.OnMessage -= DOMWindowService_OnMessage;
        TimerService.OnTick -= HandleTimeTick; 
    }

    #endregion

    #region DOMWindowService

    /// <summary>
    /// Messages from any other origin are ignored, so other frames or windows cannot trigger
    /// success or error.
    /// </summary>
    private void DOMWindowService_OnMessage(string origin, string data)
    {
        if(origin != "https://api.yoti.com")
        {
            return;
        }

        var message = JsonSerializer.Deserialize<YotiMessage>(data);
        HandleYotiMessage(message).AndForget();
    }

    #endregion

    #region Request Methods

    private async Task HandleYotiMessage(YotiMessage message)
    {
        if(message == null)
        {
            Logger.LogError("Received null message from Yoti.");
            return;
        }

        if(UserService.User == null)
        {
            Logger.LogError("Received message from Yoti while not logged in.");
            return; // This shouldn't ever happen, but just in case.
        }

        if(message.eventType == "SUCCESS")
        {
            // The status is awaited before OnSuccess so it is already Submitted when the parent
            // reacts.
            await IdentityVerificationService.SetStatusAsync(IDVApprovalStatus.Submitted);
            await OnSuccess.InvokeAsync();
        }
        else if(message.eventType == "ERROR")
        {
            await OnError.InvokeAsync();
        }
    }

    private async Task LoadAsync()
    {
        IdentityVerificationSessionDto? session = await IdentityVerificationService.CreateSessionAsync();

        // A null session leaves URL unchanged, which is empty on the first load.
        if (session == null)
        {
            return;
        }

        URL = session.Url;

        // LoadAsync runs fire-and-forget outside the lifecycle methods, so a render must be
        // requested here to show the new URL.
        StateHasChanged();
    }

    #endregion

    #region EventHandlers

    private void HandleTryAgain()
    {
        if(UserService.User == null)
        {
            return;
        }

        LoadAsync().AndForget();
    }

    /// <summary>
    /// Each tick while the status is Approved repeats the tracking calls and OnSuccess.
    /// BecomeBidder is tracked only when IsVerifiedBidder also holds.
    /// </summary>
    private void HandleTimeTick()
    {
        if(UserService.User?.IdvApprovalStatus == IDVApprovalStatus.Approved)
        {
            MetaPixelService.TrackCustom("VerifyID");
            GoogleAnalyticsService.Track("verify_id_complete");

            if(UserService.IsVerifiedBidder() == true)
            {
                MetaPixelService.TrackCustom("BecomeBidder");
                GoogleAnalyticsService.Track("become_bidder");
            }

            OnSuccess.InvokeAsync().AndForget();
        }
    }

    #endregion
}
