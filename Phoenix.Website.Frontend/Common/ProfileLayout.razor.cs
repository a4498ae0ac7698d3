/*
 * Layout for signed-in profile pages. The navigation, profile menu, page body, mobile menu and
 * footer appear only while a user is present, and the dialog outlet is always rendered. A profile
 * summary is fetched each time parameters are set and is passed to both menus; favorite changes
 * patch only its favorites count. User and favorites events are subscribed in OnInitialized and
 * removed in Dispose. Sign-out goes through single sign-on or through the user service, depending
 * on a shared feature flag.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Settings;
using Phoenix.Base.Shared.Services;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Linq;

namespace Phoenix.Website.Frontend.Common;

public class ProfileLayout : LayoutComponentBase, IDisposable
{
    [Inject]
    NavigationManager NavigationManager { get; set; } = default!;

    [Inject]
    UserService UserService { get; set; } = default!;

    [Inject]
    protected BffClient BffClient { get; set; } = default!;

    [Inject]
    protected SharedSettings SharedSettings { get; set; } = default!;

    [Inject]
    protected AlertService AlertService { get; set; } = default!;

    [Inject]
    protected IRenderingContext RenderingContext { get; set; } = default!;

    [Inject]
    protected FavoritesService FavoritesService { get; set; } = default!;

    [Inject]
    protected ProfileClient ProfileClient { get; set; } = default!;

    bool IsBusy { get; set; }
    /// <summary>
    /// Starts as an empty summary so the menus have counts to render before the first load
    /// finishes.
    /// </summary>
    ProfileSummaryDto ProfileSummaryDto { get; set; } = new ProfileSummaryDto();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // With no user, the page shell is skipped entirely. The dialog outlet below is still
        // rendered, so dialogs can appear.
        if (UserService.User != null)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "page");
            __builder.AddAttribute(2, "b-8umomsowat");

            __builder.OpenElement(3, "main");
            __builder.AddAttribute(4, "class", "main");
            __builder.AddAttribute(5, "b-8umomsowat");

            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "id", "sidebar");
            __builder.AddAttribute(8, "class", "sidebar");
            __builder.AddAttribute(9, "b-8umomsowat");
            __builder.OpenElement(10, "div");
            __builder.AddAttribute(11, "class", "container position-relative");
            __builder.AddAttribute(12, "b-8umomsowat");
            __builder.OpenComponent<NewNavMenu>(13);
            __builder.CloseComponent();
            __builder.AddMarkupContent(14, "\n\t\t\t\t\t");
            __builder.OpenComponent<DesktopNavMenu>(15);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.AddMarkupContent(16, "\n\t\t\t");
            __builder.OpenElement(17, "article");
            __builder.AddAttribute(18, "class", "container");
            __builder.AddAttribute(19, "b-8umomsowat");
            __builder.OpenElement(20, "div");
            __builder.AddAttribute(21, "class", "row");
            __builder.AddAttribute(22, "b-8umomsowat");

            __builder.OpenElement(23, "div");
            __builder.AddAttribute(24, "class", "col-12 col-md-3");
            __builder.AddAttribute(25, "b-8umomsowat");
            __builder.OpenComponent<ProfileNavMenu>(26);
            __builder.AddComponentParameter(27, "ProfileSummary", ProfileSummaryDto);
            // Passing this as the receiver makes the layout re-render after the sign-out task
            // completes.
            __builder.AddComponentParameter(28, "OnSignOut", EventCallback.Factory.Create(this, SignOutAsync));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.AddMarkupContent(29, "\n\t\t\t\t\t");
            __builder.OpenElement(30, "div");
            __builder.AddAttribute(31, "class", "col-12 col-md-9");
            __builder.AddAttribute(32, "b-8umomsowat");
            // Body is the routed page content placed into the layout.
            __builder.AddContent(33, Body);
            __builder.CloseElement();

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.AddMarkupContent(34, "\n\n\t\t");
            __builder.OpenComponent<MobileMenu>(35);
            __builder.AddComponentParameter(36, "ProfileSummary", ProfileSummaryDto);
            __builder.CloseComponent();
            __builder.AddMarkupContent(37, "\n\t\t");
            __builder.OpenComponent<Footer>(38);
            __builder.CloseComponent();

            __builder.CloseElement();
        }

        __builder.OpenComponent<DialogOutlet>(39);
        __builder.CloseComponent();
    }

    protected override void OnInitialized()
    {
        // The redirect is skipped while prerendering, so it fires only in the interactive pass
        // when no user is set. Passing false keeps it a client-side navigation. Handlers are
        // attached only when no redirect happens.
        if (!RenderingContext.IsPrerendering && UserService.User == null)
        {
            NavigationManager.NavigateTo("?sign-in", false);
        }
        else
        {
            UserService.OnUserChanged += HandleUserChanged;
            FavoritesService.OnChange += HandleFavoritesCountChanged;
        }
    }

    protected override async Task OnParametersSetAsync()
    {
        await LoadAsync();
    }

    public void Dispose()
    {
        // Removing handlers that were never added, as after the redirect branch, has no effect on
        // a C# event.
        UserService.OnUserChanged -= HandleUserChanged;
        FavoritesService.OnChange -= HandleFavoritesCountChanged;
    }

    /// <summary>
    /// Sets the busy flag and re-renders before the request so the busy state can show. The summary
    /// is then replaced with the response value, or with an empty summary if the response carries
    /// an exception.
    /// </summary>
    private async Task LoadAsync()
    {
        IsBusy = true;
        StateHasChanged();

        var response = await ProfileClient.GetProfileSummaryAsync();

        IsBusy = false;
        if (response.Exception != null)
        {
            ProfileSummaryDto = new ProfileSummaryDto();
        }
        else
        {
            ProfileSummaryDto = response.Value!;
        }
        StateHasChanged();
    }

    void HandleFavoritesCountChanged()
    {
        // Only the favorites count is patched, from the number of favorite listing ids. The other
        // counts keep their last loaded values until the next load.
        ProfileSummaryDto.FavoritesCount = FavoritesService.FavoriteListingIds.Count;
        StateHasChanged();
    }

    private async Task SignOutAsync()
    {
        if (SharedSettings.Features.SingleSignOn)
        {
            var claims = await BffClient.GetClaimsAsync();
            // First throws if the claims lack a bff:logout_url entry. The return URL is appended
            // with &, so the logout URL is expected to already hold a query. UrlEncode turns /
            // into %2F, and true forces a full page load.
            var logoutUrl = claims.First(c => c.Type == "bff:logout_url").Value;
            NavigationManager.NavigateTo(logoutUrl + "&returnUrl=" + WebUtility.UrlEncode("/"), true);
        }
        else
        {
            // Failures surface only as an error alert; no navigation happens here.
            var result = await UserService.SignOutAsync();
            if (result.Exception != null)
            {
                AlertService.Add(AlertType.Error, "Something went wrong, please try again later.");
            }
        }
    }

    private void HandleUserChanged()
    {
        // A user becoming null sends the browser home; the layout re-renders either way.
        if (UserService.User == null)
        {
            NavigationManager.NavigateTo("/", false);
        }
        StateHasChanged();
    }
}
