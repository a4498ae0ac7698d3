/*
 * Decides when to raise a newsletter popup, and keeps the visitor's popup and subscription history
 * in browser local storage through JS interop. The constructor hooks the timer's tick event and,
 * unless prerendering, starts loading the stored history without awaiting it. Each tick runs a
 * chain of checks: not yet shown by this instance, enough seconds since the timer started, a
 * matching page address, no subscription and enough spacing since earlier showings, and on windows
 * wider than 1200 pixels a pointer near a side edge. When all checks pass it raises OnPopupShown,
 * appends the time and saves, and a successful subscription sets a stored flag that blocks later
 * popups.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Types;
using Phoenix.Base.Shared.Services;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Storage;
using Phoenix.Website.Shared;

namespace Phoenix.Website.Frontend.Services;

/// <summary>
/// Service for user newsletter interactions.
/// </summary>
public class NewsletterService
{
    /// <summary>
    /// Starts as an empty instance so the checks have a history to read during prerendering and
    /// before LoadAsync completes; LoadAsync then replaces it with the stored copy.
    /// </summary>
    private NewsletterStorage NewsletterStorage { get; set; } = new NewsletterStorage();
    private readonly ProfileClient _profileClient;
    private readonly NavigationManager _navigationManager;
    private readonly TimerService _timerService;
    private readonly IDOMWindowService _domWindowService;
    private readonly IJSRuntime _jsRuntime;
    private readonly ApplicationState _applicationState;
    private readonly IRenderingContext _renderingContext;
    private readonly ILogger<NewsletterService> _logger;

    public event Action? OnPopupShown;
    /// <summary>
    /// Set after the popup is raised and not cleared anywhere here, so one service instance raises
    /// OnPopupShown at most once.
    /// </summary>
    private bool _hasShownPopup;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public NewsletterService(
        ILogger<NewsletterService> logger,
        ProfileClient profileClient,
        NavigationManager navigationManager,
        IJSRuntime jsRuntime,
        UserService userService,
        IDOMWindowService domWindowService,
        TimerService timerService,
        ApplicationState applicationState,
        IRenderingContext renderingContext)
    {
        _logger = logger;
        _profileClient = profileClient;
        _navigationManager = navigationManager;
        _jsRuntime = jsRuntime;
        _domWindowService = domWindowService;
        _timerService = timerService;
        _applicationState = applicationState;
        _renderingContext = renderingContext;
        _timerService.OnTick += TimerService_OnTick;
        // JS interop cannot run while prerendering, so loading is skipped there; the load is not
        // awaited, so early ticks may still read the empty default history.
        if (!_renderingContext.IsPrerendering)
            LoadAsync().AndForget();
    }

    /// <summary>
    /// Posts newsletter popup activity report.
    /// </summary>
    public async Task<Result> NewsletterPopUpActivityReportAsync(bool value)
        => await _profileClient.NewsletterPopUpActivityReportAsync(value);

    /// <summary>
    /// Posts newsletter subscription.
    /// </summary>
    public async Task<Result> SubscribeNewsletterAsync(SubscribeNewsletterDto dto)
    {
        Result result = await _profileClient.NewsletterSubscribeAsync(dto);
        if (result.Exception is not null)
        {
            _logger.LogError("Could not subscribe for newsletter {ex}", result.Exception);
            return result.Exception;
        }
        else
        {
            // The flag is set only when the client call reports no exception; if saving then
            // throws, the flag stays set in memory and the exception leaves this method.
            NewsletterStorage.HasSubscribed = true;
            await SaveAsync();
        }
        return result;
    }

    private void TimerService_OnTick()
    {
        CheckSessionDurationAsync().AndForget();
    }

    private async Task LoadAsync()
    {
        // Reads under the full type name as key, the same key SaveAsync writes; when nothing is
        // stored the result is null and a fresh empty history is used.
        var data = await _jsRuntime.InvokeAsync<NewsletterStorage?>("Interop.LocalStorage.GetItem", typeof(NewsletterStorage)
            .FullName);
        NewsletterStorage = data ?? new NewsletterStorage();
    }

    private async Task SaveAsync()
    {
        await _jsRuntime.InvokeAsync<NewsletterStorage?>("Interop.LocalStorage.SetItem",
            typeof(NewsletterStorage).FullName, NewsletterStorage);
    }

    private async Task CheckSessionDurationAsync()
    {
        if (_hasShownPopup)
            return;

        // Check if browser has been opened for long enough
        if (!HasEnoughTimePassedSinceLaunch())
            return;

        // Check if on a "auctions" or "live-auctions" page
        if (!IsOnTargetPage())
            return;

        if (!HasEnoughTimePassedSinceLastShowing())
            return;

        // If the width is more than 1200, check that the mouse is on the edges.
        bool showPopup = true;
        if (_domWindowService.Width > 1200)
            showPopup = await CheckMousePositionAsync();

        if (!showPopup)
            return;

        OnPopupShown?.Invoke();
        // Stamped with the server-adjusted Now, the same clock HasEnoughTimePassedSinceLastShowing
        // subtracts from.
        NewsletterStorage.ShownTimes.Add(_timerService.Now);
        _hasShownPopup = true;
        await SaveAsync();
    }

    private bool HasEnoughTimePassedSinceLaunch()
    {
        // Time counts from when the timer service was created; with ShowAfter set to 30, this
        // fails at 29.9 seconds and passes from 30 on.
        if (_timerService.Time.TotalSeconds >=
            _applicationState.UsersConfiguration.NewsletterConfiguration.ShowAfter)
        {
            return true;
        }

        return false;
    }

    private async Task<bool> CheckMousePositionAsync()
    {
        // Check if the mouse are on the edges.
        var position = await _jsRuntime.InvokeAsync<int2>("getMouseCoordinates");
        return IsMouseAtEdge(position.X, position.Y);
    }

    private bool IsMouseAtEdge(int x, int y)
    {
        // With a 1920-pixel window, x up to 250 or from 1670 counts as an edge, so a pointer at x
        // 800 keeps the popup hidden.
        int edge = 250;
        int windowWidth = _domWindowService.Width;

        // Check if the mouse is within 250 pixels of the left or right edge
        return x <= edge || x >= windowWidth - edge;
    }

    private bool IsOnTargetPage()
    {
        // Lowercasing makes the match case-insensitive, so a path containing /Auctions passes;
        // EndsWith accepts any address ending in a slash, such as the site root, while Contains
        // accepts the segments anywhere in the URL.
        var url = _navigationManager.Uri.ToLower();
        return url.EndsWith("/") ||
               url.Contains("/live-auctions") ||
               url.Contains("/auctions") ||
               url.Contains("/preview") ||
               url.Contains("/results") ||
               url.Contains("/platinum") ||
               url.Contains("/sell-your-vehicle") ||
               url.Contains("/about-us");
    }

    private bool HasEnoughTimePassedSinceLastShowing()
    {
        // A subscription recorded either on the account or in local storage blocks the popup; a
        // missing user counts as not subscribed.
        if ((_applicationState.User?.IsSubscribedToNewsletter ?? false) || NewsletterStorage.HasSubscribed)
        {
            return false;
        }

        var now = _timerService.Now;

        if (!NewsletterStorage.ShownTimes.Any())
            return true;

        var last = NewsletterStorage.ShownTimes[NewsletterStorage.ShownTimes.Count - 1];

        if ((now - last).TotalSeconds <
            _applicationState.UsersConfiguration.NewsletterConfiguration.DontShowAgainFor)
        {
            return false;
        }

        // Do not continue further if there is less that 3 entries.
        if (NewsletterStorage.ShownTimes.Count < 3)
            return true;

        // Takes the third-most-recent showing. Example: showings at 0, 100 and 200 seconds span
        // 200; if that is within DurationInWhichNewsletterIsShown3Times and
        // After3ClosuresDontShowAgainFor is 3600, then at now 1000 the gap of 800 keeps the popup
        // hidden.
        var first = NewsletterStorage.ShownTimes[NewsletterStorage.ShownTimes.Count - 3];

        if ((last - first).TotalSeconds <=
            _applicationState.UsersConfiguration.NewsletterConfiguration.DurationInWhichNewsletterIsShown3Times)
        {
            if ((now - last).TotalSeconds <
                _applicationState.UsersConfiguration.NewsletterConfiguration.After3ClosuresDontShowAgainFor)
            {
                return false;
            }
        }

        return true;
    }
}
