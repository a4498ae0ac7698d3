namespace Phoenix.Website.Frontend.Common;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Components;
using Components.Base;
using Components.Dialogs;
using Components.Forms;
using Enums;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Backend.phoenix.website.shared.Utilities;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Settings;
using Services;
using Shared.Dtos.Notification;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Base.Shared.Services;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Data;
using CountryCodeEnum = Phoenix.Common.Enums.CountryCode;
using CurrencyCodeEnum = Phoenix.Common.Enums.CurrencyCode;

/// <summary>
/// Top navigation bar: contact strip, search box with suggestions, user items and two nav lists
/// (desktop and mobile). The "items" block is registered with the JS dropdown interop, and an
/// outside click closes and clears the search.
/// </summary>
public class NewNavMenu : ComponentBase, IAsyncDisposable
{
    private const int suggestionLimitIncrement = 20;
    private const int suggestionLimitDefault = 5;

    private const string CssScope = "b-afmudfxcxp";
    private const string SearchIconPath = "/Assets/Icons/search.svg";
    private const string DeleteIconPath = "/Assets/Icons/delete.svg";

    /// <summary>
    /// Raw markup gets no scope attribute added, so every element repeats the same value as
    /// CssScope.
    /// </summary>
    private const string ContactMenuMarkup =
        "<div class=\"contact-menu\" b-afmudfxcxp>" +
        "<div class=\"phone\" b-afmudfxcxp><a href=\"tel:+15550100100\" b-afmudfxcxp><span b-afmudfxcxp>US</span> +1 555-010-0100</a></div>" +
        "<div class=\"divider\" b-afmudfxcxp></div>" +
        "<div class=\"phone\" b-afmudfxcxp><a href=\"tel:+97145550100\" b-afmudfxcxp><span b-afmudfxcxp>UAE</span> +971 4 555 0100</a></div>" +
        "<div class=\"divider\" b-afmudfxcxp></div>" +
        "<div class=\"phone d-none d-md-block\" b-afmudfxcxp><a href=\"tel:+442079460100\" b-afmudfxcxp><span b-afmudfxcxp>UK</span> +44 20 7946 0100</a></div>" +
        "<div class=\"divider d-none d-md-block\" b-afmudfxcxp></div>" +
        "<div class=\"email\" b-afmudfxcxp><a href=\"mailto:sales@northgatemotors.example\" b-afmudfxcxp>sales@northgatemotors.example</a></div>" +
        "</div>";

    [Inject]
    protected NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    protected AlertService AlertService { get; set; } = null!;

    [Inject]
    protected UserService UserService { get; set; } = null!;

    [Inject]
    protected IListingService ListingService { get; set; } = null!;

    [Inject]
    protected TimerService TimerService { get; set; } = null!;

    [Inject]
    protected BffClient BffClient { get; set; } = null!;

    [Inject]
    protected IConnectionService ConnectionService { get; set; } = null!;

    [Inject]
    protected SharedSettings SharedSettings { get; set; } = null!;

    [Inject]
    protected IJSRuntime JSRuntime { get; set; } = null!;

    [Inject]
    protected IRenderingContext RenderingContext { get; set; } = null!;

    [Inject]
    protected MenuService MenuService { get; set; } = null!;

    [Inject]
    private NotificationService NotificationService { get; set; } = null!;

    [Inject]
    private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = null!;

    [Inject]
    private MetaPixelService MetaPixelService { get; set; } = null!;

    private string ProfileImagePath { get; set; } = "";

    private ElementReference _element;
    private ElementReference _searchElement;

    private bool IsListOpen;
    private bool isBusy;

    private bool IsSearch;
    private bool IsDesktopSearch;
    private bool IsMobileSearch;

    private ElementReference searchWrapperElement;

    /// <summary>
    /// The ! assumes the list has a UnitedKingdom entry; otherwise Language starts as null.
    /// </summary>
    LanguageData Language { get; set; } = LanguageData.languageDataList.FirstOrDefault(x => x.CountryCode == CountryCodeEnum.UnitedKingdom)!;

    /// <summary>
    /// The ! assumes the list has a GBP entry; otherwise Currency starts as null.
    /// </summary>
    CurrencyData Currency { get; set; } = CurrencyData.currencyDataList.FirstOrDefault(x => x.CurrencyCode == CurrencyCodeEnum.GBP)!;

    string searchTerm = "";

    SuggestionDataDto suggestionData = new();
    /// <summary>
    /// Starts at 10; suggestionLimitDefault (5) applies only after an empty result.
    /// </summary>
    int suggestionLimit = 10;

    Debouncer debouncer = new(TimeSpan.FromSeconds(0.5));

    SearchInput? desktopSearchInput;
    SearchInput? mobileSearchInput;
    SignDialog? _signDialog;

    /// <summary>
    /// -1 means nothing highlighted. Enter then searches the typed term.
    /// </summary>
    int selectedItemIndex = -1;

    int unseenNotificationCount;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A closed list drops the highlight, so reopening never shows a stale row.
        selectedItemIndex = IsListOpen ? selectedItemIndex : -1;

        builder.OpenElement(0, "nav");
        builder.AddAttribute(1, "class", "top-navbar");
        // Scoped styles only match elements carrying this attribute. Elements built here get it
        // only where CssScope is added by hand.
        builder.AddAttribute(2, CssScope);
        builder.AddMarkupContent(3, ContactMenuMarkup);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "navbar-row-top");
        builder.AddAttribute(6, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseOver));
        builder.AddAttribute(7, CssScope);

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "start");
        builder.AddAttribute(10, CssScope);
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "desktop-start-items");
        builder.AddAttribute(13, CssScope);
        builder.OpenComponent<DesktopMenuButton>(14);
        builder.AddComponentParameter(15, "TestId", "mobile-nav-option-wrapper");
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "mobile-start-items");
        builder.AddAttribute(18, CssScope);
        builder.OpenComponent<MobileMenuButton>(19);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "center");
        builder.AddAttribute(22, CssScope);
        builder.OpenElement(23, "a");
        builder.AddAttribute(24, "class", "logo");
        builder.AddAttribute(25, "href", "/");
        builder.AddAttribute(26, "Match", "NavLinkMatch.All");
        builder.AddAttribute(27, CssScope);
        builder.OpenComponent<Image>(28);
        builder.AddComponentParameter(29, "TestId", "logo-image");
        builder.AddComponentParameter(30, "Src", "/Assets/Logos/evtaro-cars-sb-2024.svg");
        builder.AddComponentParameter(31, "Alt", "Northgate Motors");
        builder.AddComponentParameter(32, "Width", "48");
        builder.AddComponentParameter(33, "Height", "28");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "end");
        builder.AddAttribute(36, CssScope);
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "items");
        builder.AddAttribute(39, CssScope);
        // This whole block, including search and user content, is the element given to JS. Clicks
        // anywhere inside it do not count as outside clicks.
        builder.AddElementReferenceCapture(40, element => searchWrapperElement = element);

        // The button and the open wrapper use distinct sequences (41/42), so toggling replaces one
        // with the other.
        if (!IsDesktopSearch)
        {
            RenderSearchButton(builder, 41, "search-desktop-button", "icon p-0", DesktopSearchOnClick, "search-button");
        }
        else
        {
            RenderSearchWrapper(builder, 42, "search-wrapper justify-content-end open", IsDesktopSearch,
                element => _searchElement = element, input => desktopSearchInput = input);
        }

        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", "user-content desktop");
        builder.AddAttribute(45, "data-testid", "desktop-user-content-wrapper");
        builder.AddAttribute(46, CssScope);
        // User items appear only when signed in. The profile slot always renders, showing either
        // sign-in or the profile menu.
        if (UserService.User != null)
        {
            RenderUserItems(builder, 47);
        }
        builder.OpenElement(48, "div");
        builder.AddAttribute(49, "class", "user-item");
        builder.AddAttribute(50, CssScope);
        RenderProfile(builder, 51, mobile: false);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "nav-mobile");
        builder.AddAttribute(54, CssScope);
        if (!IsMobileSearch)
        {
            RenderSearchButton(builder, 55, "search-mobile-button", "icon ml-0", MobileSearchOnClick, null);
        }
        else
        {
            RenderSearchWrapper(builder, 56, "search-wrapper mobile open", IsMobileSearch,
                element => _element = element, input => mobileSearchInput = input);
        }

        builder.OpenElement(57, "div");
        builder.AddAttribute(58, "class", "user-content mobile");
        builder.AddAttribute(59, CssScope);
        if (UserService.User != null)
        {
            RenderUserItems(builder, 60);
        }
        builder.CloseElement();
        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "user-profile-wrapper");
        builder.AddAttribute(63, CssScope);
        RenderProfile(builder, 64, mobile: true);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(65, "div");
        builder.AddAttribute(66, "class", "navbar-row-bottom show");
        builder.AddAttribute(67, CssScope);
        builder.OpenElement(68, "div");
        builder.AddAttribute(69, "class", "nav-list");
        builder.AddAttribute(70, "data-testid", "top-nav-container");
        builder.AddAttribute(71, CssScope);
        RenderNavItem(builder, 72, "live-auctions-link", "auctions", "Auctions", matchAll: true);
        RenderNavItem(builder, 73, "preview-link", "/preview", "Preview");
        RenderNavItem(builder, 74, "results-link", "/results", "Results");
        RenderNavItem(builder, 75, "sell-you-car-link", "sell-your-vehicle", "Sell");
        RenderNavItem(builder, 76, "faq", "faq", "FAQ");
        RenderNavItem(builder, 77, "about-link", "about-us", "About");
        builder.CloseElement();
        builder.OpenElement(78, "div");
        builder.AddAttribute(79, "class", "nav-list mobile-nav-list");
        builder.AddAttribute(80, "data-testid", "top-mobile-nav-container");
        builder.AddAttribute(81, CssScope);
        RenderNavItem(builder, 82, "live-auctions-link", "live-auctions", "Auctions", matchAll: true);
        RenderNavItem(builder, 83, "preview-link", "preview", "Preview");
        RenderNavItem(builder, 84, "results-link", "/results", "Results");
        RenderNavItem(builder, 85, "sell-you-car-link", "sell-your-vehicle", "Sell");
        RenderNavItem(builder, 86, "faq-link", "faq", "FAQ");
        RenderNavItem(builder, 87, "about-link", "about-us", "About");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<GlobalAlertBar>(88);
        builder.CloseComponent();
    }

    private void RenderSearchButton(RenderTreeBuilder builder, int sequence, string wrapperClass, string buttonClass, Func<Task> onClick, string? testId)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", wrapperClass);
        builder.AddAttribute(2, CssScope);
        builder.OpenComponent<Button>(3);
        builder.AddComponentParameter(4, "ClassName", buttonClass);
        builder.AddComponentParameter(5, "Image", SearchIconPath);
        builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create(this, onClick));
        if (testId != null)
        {
            builder.AddComponentParameter(7, "TestId", testId);
        }
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void RenderSearchWrapper(RenderTreeBuilder builder, int sequence, string wrapperClass, bool isSearchOpen,
        Action<ElementReference> captureElement, Action<SearchInput> captureInput)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", wrapperClass);
        builder.AddAttribute(2, CssScope);
        builder.AddElementReferenceCapture(3, captureElement);
        builder.OpenComponent<SearchInput>(4);
        builder.AddComponentParameter(5, "SearchInputTestId", "search-input");
        builder.AddComponentParameter(6, "Placeholder", "Search for a vehicle");
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, HandleSearchInputChange));
        builder.AddComponentParameter(8, "ClassName", "search-input");
        builder.AddComponentParameter(9, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
        builder.AddComponentParameter(10, "OnXClick", EventCallback.Factory.Create(this, HandleSearchXClick));
        builder.AddComponentParameter(11, "SearchIcon", isSearchOpen ? DeleteIconPath : SearchIconPath);
        builder.AddComponentParameter(12, "Value", searchTerm);
        // Captured so the search click handlers can focus the input.
        builder.AddComponentReferenceCapture(13, component => captureInput((SearchInput)component));
        builder.CloseComponent();
        if (IsListOpen)
        {
            RenderSuggestionList(builder, 14);
        }
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void RenderSuggestionList(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        // The empty state is also shown while the first request is pending; isBusy tells
        // SearchList which case it is.
        if (suggestionData.Suggestions.Count == 0)
        {
            builder.OpenComponent<SearchList>(0);
            builder.AddComponentParameter(1, "IsListEmpty", true);
            builder.AddComponentParameter(2, "IsBusy", isBusy);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<NoResultsFound>(0);
                content.AddComponentParameter(1, "Text", "No vehicles matching your search were found");
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<SearchList>(4);
            builder.AddComponentParameter(5, "CanLoadMore", suggestionData.CanLoadMore);
            builder.AddComponentParameter(6, "IsBusy", isBusy);
            // Load-more passes no term, which takes the branch that enlarges suggestionLimit.
            builder.AddComponentParameter(7, "OnLoadMore", EventCallback.Factory.Create(this, () => LoadSuggestionInfo()));
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(content =>
            {
                foreach (var suggestion in suggestionData.Suggestions)
                {
                    content.OpenComponent<SearchListItem>(0);
                    // foreach gives each iteration its own variable, so every item searches its
                    // own title.
                    content.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create(this, () => Search(suggestion.Title)));
                    content.AddComponentParameter(2, "SearchTerm", searchTerm);
                    content.AddComponentParameter(3, "Item", suggestion.Title);
                    // A row is highlighted when its position equals selectedItemIndex, which
                    // HandleKeyDown moves.
                    content.AddComponentParameter(4, "ClassName", selectedItemIndex == suggestionData.Suggestions.IndexOf(suggestion) ? "highlighted" : "");
                    content.AddComponentParameter(5, "Count", suggestion.Count.ToString());
                    content.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
        builder.CloseRegion();
    }

    private void RenderUserItems(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "user-item flex-grow-0");
        builder.AddAttribute(2, CssScope);
        builder.OpenComponent<NotificationsNav>(3);
        builder.AddComponentParameter(4, "UnseenCount", unseenNotificationCount);
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "user-item flex-grow-0");
        builder.AddAttribute(7, CssScope);
        builder.OpenComponent<NavLink>(8);
        builder.AddComponentParameter(9, "href", "/my-favorites");
        builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Button>(0);
            content.AddComponentParameter(1, "ClassName", "icon f-white");
            content.AddComponentParameter(2, "Image", "/Assets/Icons/heart-b.svg");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void RenderProfile(RenderTreeBuilder builder, int sequence, bool mobile)
    {
        builder.OpenRegion(sequence);
        var user = UserService.User;
        if (user == null)
        {
            if (mobile)
            {
                builder.OpenComponent<SignInButton>(0);
                builder.AddComponentParameter(1, "ClassName", "dark sign-in");
                builder.AddComponentParameter(2, "Image", "/Assets/Icons/profile.svg");
                builder.AddComponentParameter(3, "TestId", "sign-in-button-nav-menu");
                builder.AddComponentParameter(4, "Text", "Sign in");
                builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create(this, HandleSignInClickAsync));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<Button>(6);
                builder.AddComponentParameter(7, "ClassName", "dark sign-in");
                builder.AddComponentParameter(8, "TestId", "sign-in-button-nav-menu");
                builder.AddComponentParameter(9, "Text", "Sign in");
                builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create(this, HandleSignInClickAsync));
                builder.CloseComponent();
            }
        }
        else
        {
            builder.OpenComponent<MyProfileNav>(11);
            // A null or empty photo falls back to the default icon.
            builder.AddComponentParameter(12, "Image", string.IsNullOrEmpty(user.ProfilePhoto) ? "/Assets/Icons/user-bg.svg" : user.ProfilePhoto);
            builder.AddComponentParameter(13, "Text", user.Username ?? "");
            builder.AddComponentParameter(14, "OnSignOut", EventCallback.Factory.Create(this, SignOut));
            builder.CloseComponent();
        }
        // RenderProfile runs twice per render (desktop and mobile), so two dialogs exist and
        // _signDialog keeps whichever reference was captured last.
        builder.OpenComponent<SignDialog>(15);
        builder.AddComponentReferenceCapture(16, dialog => _signDialog = (SignDialog)dialog);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void RenderNavItem(RenderTreeBuilder builder, int sequence, string testId, string href, string text, bool matchAll = false)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "nav-item");
        builder.AddAttribute(2, "data-testid", testId);
        builder.AddAttribute(3, CssScope);
        builder.OpenComponent<NavLink>(4);
        builder.AddComponentParameter(5, "class", "nav-link");
        builder.AddComponentParameter(6, "href", href);
        if (matchAll)
        {
            // Exact matching, so only this URL itself marks the link active, not paths below it.
            builder.AddComponentParameter(7, "Match", NavLinkMatch.All);
        }
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    protected override async Task OnInitializedAsync()
    {
        await RenderingContext.WaitAsync();

        ConnectionService.OnIsConnectedChange += ConnectionService_OnIsConnectedChange;
        UserService.OnUserChanged += HandleUserChanged;
        UserService.OnChangeUsername += UserService_OnChangeUsername;
        UserService.OnProfilePhotoUpdate += UserService_OnProfilePhotoUpdate;

        if (UserService.User != null)
        {
            LoadUnseenCountAsync().AndForget();
        }
    }

    /// <summary>
    /// Registration waits for the first render because searchWrapperElement is only captured once
    /// the DOM exists. OnAfterRender never runs during prerendering.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            RegisterOpenDropdownAsync().AndForget();
        }
    }

    /// <summary>
    /// Invoked from JS on a click outside the registered block. It resets every search mode and the
    /// term.
    /// </summary>
    [JSInvokable]
    public void HandleOutsideClick()
    {
        IsSearch = false;
        IsMobileSearch = false;
        IsDesktopSearch = false;
        IsListOpen = false;
        searchTerm = "";
        StateHasChanged();
    }

    public async ValueTask DisposeAsync()
    {
        if (RenderingContext.IsPrerendering)
        {
            return;
        }

        ConnectionService.OnIsConnectedChange -= ConnectionService_OnIsConnectedChange;
        UserService.OnUserChanged -= HandleUserChanged;
        UserService.OnChangeUsername -= UserService_OnChangeUsername;
        UserService.OnProfilePhotoUpdate -= UserService_OnProfilePhotoUpdate;
        UnregisterOpenDropdownAsync().AndForget();
    }

    private async Task RegisterOpenDropdownAsync()
    {
        await JSRuntime.InvokeVoidAsync("Interop.Dropdown.AddActiveDropdown", DotNetObjectReference.Create(this), searchWrapperElement);
    }

    private async Task UnregisterOpenDropdownAsync()
    {
        await JSRuntime.InvokeVoidAsync("Interop.Dropdown.RemoveActiveDropdown", DotNetObjectReference.Create(this), searchWrapperElement);
    }

    private void HandleUserChanged()
    {
        // Loading the count re-renders when it finishes. Sign-out has nothing to load, so it
        // re-renders directly.
        if (UserService.User != null)
        {
            LoadUnseenCountAsync().AndForget();
        }
        else
        {
            StateHasChanged();
        }
    }

    private async Task LoadUnseenCountAsync()
    {
        unseenNotificationCount = await NotificationService.GetTotalUnseenNotificationsCountAsync();
        StateHasChanged();
    }

    private void HandleSelected(int index)
    {
        // Any out-of-range index, including -1, searches the raw term instead of a suggestion.
        if (index < 0 || index >= suggestionData.Suggestions.Count)
        {
            Search(searchTerm);
            return;
        }
        Search(suggestionData.Suggestions[index].Title);
    }

    private void ConnectionService_OnIsConnectedChange() => StateHasChanged();

    private void UserService_OnChangeUsername() => StateHasChanged();
    private void UserService_OnProfilePhotoUpdate() => StateHasChanged();

    private void HandleKeyDown(KeyboardEventArgs e)
    {
        // With no suggestions only Enter does anything. Arrow keys are ignored.
        if (suggestionData.Suggestions.Count == 0 && e.Key != "Enter")
        {
            return;
        }

        switch (e.Key)
        {
            case "ArrowUp":
                // Clamped to 0..Count-1: from -1, ArrowUp lands on 0; with 5 items, ArrowDown at 4
                // stays at 4.
                selectedItemIndex = Math.Clamp(selectedItemIndex - 1, 0, suggestionData.Suggestions.Count - 1);
                StateHasChanged();
                break;
            case "ArrowDown":
                selectedItemIndex = Math.Clamp(selectedItemIndex + 1, 0, suggestionData.Suggestions.Count - 1);
                StateHasChanged();
                break;
            case "Enter":
                HandleSelected(selectedItemIndex);
                break;
        }
    }

    private async Task HandleSignInClickAsync()
    {
        MetaPixelService.TrackCustom("SignIn");

        GoogleAnalyticsService.Track("sign_in");

        if(SharedSettings.Features.SingleSignOn)
        {
            // forceLoad makes a full page request so the server handles the login endpoint instead
            // of the client router.
            NavigationManager.NavigateTo("/bff/login", forceLoad: true);
        }
        else
        {
            // A dialog is always rendered by RenderProfile, so the reference is set once the first
            // render has happened.
            await _signDialog!.ShowAsync();
        }
    }

    void HandleSearchInputChange(string value)
    {
        // Only leading spaces are removed. The open test uses the raw value, so "  " gives an
        // empty term and a closed list.
        searchTerm = value.TrimStart();
        IsListOpen = !string.IsNullOrWhiteSpace(value);

        // Marked busy immediately so the list shows a busy state during the debounce wait, not
        // only during the request.
        isBusy = true;
        StateHasChanged();

        debouncer.InvokeAsync(async () =>
        {
            // Reads the field when the debounced call runs, so it queries the latest input rather
            // than the value passed to this handler.
            await LoadSuggestionInfo(searchTerm);
        }).AndForget();
    }

    private async Task LoadSuggestionInfo(string searchedTerm = "")
    {
        if (string.IsNullOrWhiteSpace(searchedTerm))
        {
            // Reached only from "load more" with no term: 10 becomes 30, then 50, refetched for
            // the current searchTerm.
            suggestionLimit = int.Max(suggestionLimit, suggestionLimitIncrement + suggestionLimit);
            suggestionData = await ListingService.GetSuggestionsAsync(suggestionLimit, searchTerm);
        }
        else
        {
            suggestionData = await ListingService.GetSuggestionsAsync(suggestionLimit, searchedTerm);
        }

        // After an empty result the next query starts from 5, not the initial 10.
        if (suggestionData.Suggestions.Count == 0)
        {
            suggestionLimit = suggestionLimitDefault;
        }

        isBusy = false;

        StateHasChanged();
    }

    private void Search(string title)
    {
        searchTerm = title;
        // Escaping keeps titles with reserved characters intact: "a&b" becomes "a%26b". A null
        // title becomes an empty query.
        NavigationManager.NavigateTo($"/search/?s={Uri.EscapeDataString(title ?? "")}", forceLoad: false, replace: false);
        IsListOpen = false;
    }

    async Task SignOut()
    {
        if(SharedSettings.Features.SingleSignOn)
        {
            var claims = await BffClient.GetClaimsAsync();
            // The claims must contain bff:logout_url, or First throws InvalidOperationException.
            // The URL is joined with "&", so it must already carry a query string.
            var logout_url = claims.First(c => c.Type == "bff:logout_url").Value;
            // "/" encodes to "%2F".
            var returnUrl = System.Net.WebUtility.UrlEncode("/");
            NavigationManager.NavigateTo($"{logout_url}&returnUrl={returnUrl}", forceLoad: true);
        }
        else
        {
            var result = await UserService.SignOutAsync();
            if (result.Exception != null) {
                AlertService.Add(AlertType.Error, "Something went wrong, please try again later.");
            } else {
                NavigationManager.NavigateTo("/", forceLoad: false, replace: false);
            }
        }
    }

    private void HandleLanguageChange(LanguageData languageData)
    {
        Language = languageData;
    }

    private void HandleCurrencyChange(CurrencyData currencyData)
    {
        Currency = currencyData;
    }

    private void HandleSearchXClick()
    {
        IsSearch = false;
        IsDesktopSearch = false;
        IsMobileSearch = false;
        IsListOpen = false;
    }

    private async Task DesktopSearchOnClick()
    {
        IsSearch = true;
        IsDesktopSearch = true;
        IsListOpen = !string.IsNullOrWhiteSpace(searchTerm);
        // Awaiting yields control, and Blazor re-renders after the handler's first await. That
        // render creates the SearchInput and captures desktopSearchInput. Without the await, the
        // reference would still be null here.
        await Task.Delay(100);
        desktopSearchInput!.FocusAsync().AndForget();
    }

    private async Task MobileSearchOnClick()
    {
        IsSearch = true;
        IsMobileSearch = true;
        IsListOpen = !string.IsNullOrWhiteSpace(searchTerm);
        // The await lets the open mobile wrapper render, so mobileSearchInput is captured before
        // FocusAsync.
        await Task.Delay(100);
        mobileSearchInput!.FocusAsync().AndForget();
    }

    void OnMouseOver()
    {
        // The interop calls are not awaited; the handler returns at once.
        JSRuntime.InvokeVoidAsync("Interop.Body.RemoveClass", "scrolled-down");
        JSRuntime.InvokeVoidAsync("Interop.Body.AddClass", "scrolled-up");
    }
}
