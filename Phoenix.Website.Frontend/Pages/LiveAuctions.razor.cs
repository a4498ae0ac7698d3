/*
 * Renders three sets of auction listings (live, coming soon and available now), narrowed by an
 * optional route search term and a separate country filter per set. When the rendering context
 * exposes an HttpContextAccessor, requests on the /live-auctions path are redirected to /auctions.
 * Otherwise each set is read from persisted component state if present, or else loaded through
 * ListingService, and stored in the shared LocalStateContainer, which PersistAsync writes back
 * when state is persisted. Live and end events remove single listings, and each filter handler
 * shows the shared country dialog and then reloads all three sets.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Services;
using Phoenix.Base.Shared.Services;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Types;
using System.Text;

namespace Phoenix.Website.Frontend.Pages;

[Route("/auctions/{SearchTerm?}")]
[Route("/live-auctions/{SearchTerm?}")]
public partial class LiveAuctionsPage : ComponentBase, IDisposable
{
    #region Private Fields

    /// <summary>
    /// Country selections for each set; each is handed to the dialog as its current selection and
    /// sent as CountryCodes whenever its set is reloaded.
    /// </summary>
    private List<CountryCode> liveListingFilterSelectedCountries = [];
    private List<CountryCode> previewListingFilterSelectedCountries = [];
    private List<CountryCode> availableNowListingFilterSelectedCountries = [];

    private int expiredCount = 0;
    /// <summary>
    /// Stays null when the request is redirected before registration, so Dispose has nothing to
    /// release.
    /// </summary>
    private PersistingComponentStateSubscription? subscription;
    /// <summary>
    /// Shared by all three filter handlers, which set Entries and SelectedCountries before calling
    /// ShowAsync.
    /// </summary>
    private CountrySelectDialog countrySelectDialog;
    /// <summary>
    /// The search term the current listings were loaded for; OnParametersSetAsync compares against
    /// it so listings are reloaded only when the term changes.
    /// </summary>
    private string? loadedSearchTerm;

    #endregion

    #region Injected Parameters
    [Inject] private NavigationManager NavManager { get; set; } = null!;
    [Inject] protected LocalStateContainer LocalStateContainer { get; set; } = null!;
    [Inject] protected NavigationManager NavigationManager { get; set; } = null!;
    [Inject] protected IRenderingContext RenderingContext { get; set; } = null!;
    [Inject] protected PersistentComponentState PersistentComponentState { get; set; } = null!;

    [Inject] IListingService ListingService { get; set; } = null!;
    [Inject] FavoritesService FavoritesService { get; set; } = null!;
    [Inject] TimerService TimerService { get; set; } = null!;

    #endregion

    #region Parameters

    /// <summary>
    /// Taken from the optional route segment and sent as SearchPhrase in every listing query.
    /// </summary>
    [Parameter] public string SearchTerm { get; set; } = "";

    #endregion

    #region Overrides

    protected override async Task OnInitializedAsync()
    {
        // Recorded before loading so the OnParametersSetAsync call that follows initialization
        // sees no change and does not load a second time.
        loadedSearchTerm = SearchTerm;
        if (RenderingContext.HttpContextAccessor != null)
        {
            // The path is lowercased, so /Live-Auctions/Boats also matches and is sent to
            // /auctions/Boats.
            if (new Uri(NavigationManager.Uri).AbsolutePath.ToLower().StartsWith("/live-auctions"))
            {
                var redirectUrl = new StringBuilder("/auctions");
                if (!string.IsNullOrWhiteSpace(SearchTerm))
                {
                    redirectUrl.Append($"/{SearchTerm}");
                }

                // The true argument makes the redirect permanent; the return skips state
                // registration and loading for this request.
                RenderingContext.HttpContextAccessor.HttpContext!.Response.Redirect(redirectUrl.ToString(), true);
                return;
            }
        }

        // Subscribe to what data we might want to cache but pull from cache if it exists
        subscription = PersistentComponentState.RegisterOnPersisting(PersistAsync);

        await this.LoadAllAsync();
    }

    protected override async Task OnParametersSetAsync()
    {
        // Navigating from /auctions/cars to /auctions/boats reuses this component, so only this
        // check triggers a reload.
        if (SearchTerm != loadedSearchTerm)
        {
            loadedSearchTerm = SearchTerm;
            await this.LoadAllAsync();
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Releases the persisting callback and resets the filter selections.
    /// </summary>
    public void Dispose()
    {
        subscription?.Dispose();
        liveListingFilterSelectedCountries = new List<CountryCode>();
        previewListingFilterSelectedCountries = new List<CountryCode>();
        availableNowListingFilterSelectedCountries = new List<CountryCode>();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Removes the listing from the coming soon set when its auction goes live; it is not added to
    /// the live set here. When PreviewListings is null the lifted comparison is false, so nothing
    /// happens and no re-render is requested.
    /// </summary>
    private void HandleAuctionLive(long listingId)
    {
        if (LocalStateContainer.PreviewListings?.Results.RemoveAll(l => l.Id == listingId) > 0)
        {
            StateHasChanged();
        }
    }

    /// <summary>
    /// Same pattern as HandleAuctionLive, removing an ended auction from the live set.
    /// </summary>
    private void HandleAuctionEnd(long listingId)
    {
        if (LocalStateContainer.LiveAuctionListings?.Results.RemoveAll(l => l.Id == listingId) > 0)
        {
            StateHasChanged();
        }
    }

    /// <summary>
    /// Keys must match those read in LoadAllAsync; a null set is persisted as-is.
    /// </summary>
    private async Task PersistAsync()
    {
        PersistentComponentState.PersistAsJson("LiveAuctions", LocalStateContainer.LiveAuctionListings);
        PersistentComponentState.PersistAsJson("ComingSoon", LocalStateContainer.PreviewListings);
        PersistentComponentState.PersistAsJson("AvailableNow", LocalStateContainer.AvailableNowListings);
    }

    /// <summary>
    /// Each set is handled independently, so one set can come from persisted state while another is
    /// fetched. Taking a persisted entry removes it, so a later reload after a search-term change
    /// goes to the service. Fetches run one after another and carry no country filter, so the
    /// current filter selections are not applied here.
    /// </summary>
    private async Task LoadAllAsync()
    {
        if (PersistentComponentState.TryTakeFromJson("LiveAuctions", out ListingPagedDto? liveAuctions))
        {
            LocalStateContainer.LiveAuctionListings = liveAuctions;
        }
        else
        {
            LocalStateContainer.LiveAuctionListings = await ListingService.LoadAsync(
                new ListingQueryDto { SearchPhrase = SearchTerm, IsLive = true, IsComingSoon = false, IsPrevious = false, IsAvailableNow = false });
        }

        if (PersistentComponentState.TryTakeFromJson("ComingSoon", out ListingPagedDto? comingSoon))
        {
            LocalStateContainer.PreviewListings = comingSoon;
        }
        else
        {
            LocalStateContainer.PreviewListings = await ListingService.LoadAsync(
                new ListingQueryDto { SearchPhrase = SearchTerm, IsLive = false, IsComingSoon = true, IsPrevious = false, IsAvailableNow = false });
        }

        if (PersistentComponentState.TryTakeFromJson("AvailableNow", out ListingPagedDto? availableNow))
        {
            LocalStateContainer.AvailableNowListings = availableNow;
        }
        else
        {
            LocalStateContainer.AvailableNowListings = await ListingService.LoadAsync(
                new ListingQueryDto { SearchPhrase = SearchTerm, IsLive = false, IsComingSoon = false, IsPrevious = false, IsAvailableNow = true });
        }
    }

    private async Task HandleLiveFilterClickAsync()
    {
        // Dialog entries are the countries of the currently loaded live set, or an empty list if
        // that set is null.
        countrySelectDialog.Entries = LocalStateContainer.LiveAuctionListings?.AllCountries ?? [];
        countrySelectDialog.SelectedCountries = liveListingFilterSelectedCountries;
        // The dialog result replaces the live selection before any reload uses it.
        this.liveListingFilterSelectedCountries = await countrySelectDialog.ShowAsync();

        // All three sets are reloaded, each with its own selection, so the other sets keep their
        // filters while the live filter changes.
        LocalStateContainer.LiveAuctionListings = await ListingService.LoadAsync(new ListingQueryDto { SearchPhrase = SearchTerm, CountryCodes = liveListingFilterSelectedCountries, IsLive = true, IsComingSoon = false, IsPrevious = false, IsAvailableNow = false });
        LocalStateContainer.PreviewListings = await ListingService.LoadAsync(new ListingQueryDto { SearchPhrase = SearchTerm, CountryCodes = previewListingFilterSelectedCountries, IsLive = false, IsComingSoon = true, IsPrevious = false, IsAvailableNow = false });
        LocalStateContainer.AvailableNowListings = await ListingService.LoadAsync(new ListingQueryDto { SearchPhrase = SearchTerm, CountryCodes = availableNowListingFilterSelectedCountries, IsLive = false, IsComingSoon = false, IsPrevious = false, IsAvailableNow = true });
    }

    /// <summary>
    /// Same as HandleLiveFilterClickAsync, but fills and updates the dialog from the coming soon
    /// set and its selection.
    /// </summary>
    private async Task HandlePreviewFilterClickAsync()
    {
        countrySelectDialog.Entries = LocalStateContainer.PreviewListings?.AllCountries ?? [];
        countrySelectDialog.SelectedCountries = previewListingFilterSelectedCountries;
        this.previewListingFilterSelectedCountries = await countrySelectDialog.ShowAsync();

        LocalStateContainer.LiveAuctionListings = await ListingService.LoadAsync(new ListingQueryDto { SearchPhrase = SearchTerm, CountryCodes = liveListingFilterSelectedCountries, IsLive = true, IsComingSoon = false, IsPrevious = false, IsAvailableNow = false });
        LocalStateContainer.PreviewListings = await ListingService.LoadAsync(new ListingQueryDto { SearchPhrase = SearchTerm, CountryCodes = previewListingFilterSelectedCountries, IsLive = false, IsComingSoon = true, IsPrevious = false, IsAvailableNow = false });
        LocalStateContainer.AvailableNowListings = await ListingService.LoadAsync(new ListingQueryDto { SearchPhrase = SearchTerm, CountryCodes = availableNowListingFilterSelectedCountries, IsLive = false, IsComingSoon = false, IsPrevious = false, IsAvailableNow = true });
    }

    /// <summary>
    /// Same as HandleLiveFilterClickAsync, but fills and updates the dialog from the available now
    /// set and its selection.
    /// </summary>
    private async Task HandleAvailableNowFilterClickAsync()
    {
        countrySelectDialog.Entries = LocalStateContainer.AvailableNowListings?.AllCountries ?? [];
        countrySelectDialog.SelectedCountries = availableNowListingFilterSelectedCountries;
        this.availableNowListingFilterSelectedCountries = await countrySelectDialog.ShowAsync();

        LocalStateContainer.LiveAuctionListings = await ListingService.LoadAsync(new ListingQueryDto { SearchPhrase = SearchTerm, CountryCodes = liveListingFilterSelectedCountries, IsLive = true, IsComingSoon = false, IsPrevious = false, IsAvailableNow = false });
        LocalStateContainer.PreviewListings = await ListingService.LoadAsync(new ListingQueryDto { SearchPhrase = SearchTerm, CountryCodes = previewListingFilterSelectedCountries, IsLive = false, IsComingSoon = true, IsPrevious = false, IsAvailableNow = false });
        LocalStateContainer.AvailableNowListings = await ListingService.LoadAsync(new ListingQueryDto { SearchPhrase = SearchTerm, CountryCodes = availableNowListingFilterSelectedCountries, IsLive = false, IsComingSoon = false, IsPrevious = false, IsAvailableNow = true });
    }

    #endregion
}
