/*
 * Desktop profile menu: a vertical list of NavLinks to the profile sections, each wrapping an
 * ImageWithText. Listing, bid, invoice and favorite counts come from the ProfileSummary parameter,
 * and a sign-out Button closes the list. The counts are read when the link content renders, so a
 * new summary from the parent shows up on its next render. Sign-out is not handled here; the
 * button only forwards to the parent's OnSignOut callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Common;

public class ProfileNavMenu : ComponentBase
{
    [Inject]
    NavigationManager NavigationManager { get; set; } = default!;

    [Inject]
    UserService UserService { get; set; } = default!;

    [Parameter]
    public ProfileSummaryDto ProfileSummary { get; set; } = new ProfileSummaryDto();

    [Parameter]
    public EventCallback OnSignOut { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // The Bootstrap classes hide the menu below the md breakpoint and show it as a block from
        // md up.
        __builder.AddAttribute(1, "class", "navmenu-wrapper d-none d-md-block");
        __builder.AddAttribute(2, "b-bq0fvabtzr");
        __builder.OpenElement(3, "ul");
        __builder.AddAttribute(4, "class", "vertical-navmenu");
        // The data-testid and TestId values give tests stable selectors for the menu and for each
        // entry.
        __builder.AddAttribute(5, "data-testid", "vertical-nav-in-profile-section");
        __builder.AddAttribute(6, "b-bq0fvabtzr");

        __builder.OpenElement(7, "li");
        __builder.AddAttribute(8, "b-bq0fvabtzr");
        // NavLink adds an active class when the current URL matches its href (by prefix by
        // default), which marks the current section.
        __builder.OpenComponent<NavLink>(9);
        __builder.AddComponentParameter(10, "href", "/my-profile");
        // ChildContent is a RenderFragment lambda that writes into the NavLink's own builder. It
        // runs each time the NavLink renders, so the counts read inside it are current at that
        // moment.
        __builder.AddAttribute(11, "ChildContent", (RenderFragment)(linkContent =>
        {
            linkContent.OpenComponent<ImageWithText>(12);
            linkContent.AddComponentParameter(13, "TestId", "link-to-profile");
            linkContent.AddComponentParameter(14, "Text", "Profile");
            linkContent.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.AddMarkupContent(15, "\n    \t");
        __builder.OpenElement(16, "li");
        __builder.AddAttribute(17, "b-bq0fvabtzr");
        __builder.OpenComponent<NavLink>(18);
        __builder.AddComponentParameter(19, "href", "/my-listings");
        __builder.AddAttribute(20, "ChildContent", (RenderFragment)(linkContent =>
        {
            linkContent.OpenComponent<ImageWithText>(21);
            linkContent.AddComponentParameter(22, "TestId", "link-to-listings");
            linkContent.AddComponentParameter(23, "Text", "Listings");
            // Counts become text; for example, ListingsCount 3 shows "3". A zero count still shows
            // "0" rather than hiding the subtext.
            linkContent.AddComponentParameter(24, "SubText", ProfileSummary.ListingsCount.ToString());
            linkContent.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.AddMarkupContent(25, "\n    \t");
        __builder.OpenElement(26, "li");
        __builder.AddAttribute(27, "b-bq0fvabtzr");
        __builder.OpenComponent<NavLink>(28);
        __builder.AddComponentParameter(29, "href", "/my-bids");
        __builder.AddAttribute(30, "ChildContent", (RenderFragment)(linkContent =>
        {
            linkContent.OpenComponent<ImageWithText>(31);
            linkContent.AddComponentParameter(32, "TestId", "link-to-bids");
            linkContent.AddComponentParameter(33, "Text", "Bids");
            // Bids and invoices follow the same pattern, each with its own count and test id.
            linkContent.AddComponentParameter(34, "SubText", ProfileSummary.BidsCount.ToString());
            linkContent.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.AddMarkupContent(35, "\n    \t");
        __builder.OpenElement(36, "li");
        __builder.AddAttribute(37, "b-bq0fvabtzr");
        __builder.OpenComponent<NavLink>(38);
        __builder.AddComponentParameter(39, "href", "/my-invoices");
        __builder.AddAttribute(40, "ChildContent", (RenderFragment)(linkContent =>
        {
            linkContent.OpenComponent<ImageWithText>(41);
            linkContent.AddComponentParameter(42, "TestId", "link-to-invoices");
            linkContent.AddComponentParameter(43, "Text", "Invoices");
            linkContent.AddComponentParameter(44, "SubText", ProfileSummary.InvoicesCount.ToString());
            linkContent.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.AddMarkupContent(45, "\n    \t");
        __builder.OpenElement(46, "li");
        __builder.AddAttribute(47, "b-bq0fvabtzr");
        __builder.OpenComponent<NavLink>(48);
        __builder.AddComponentParameter(49, "href", "/my-favorites");
        __builder.AddAttribute(50, "ChildContent", (RenderFragment)(linkContent =>
        {
            linkContent.OpenComponent<ImageWithText>(51);
            linkContent.AddComponentParameter(52, "TestId", "link-to-favorites");
            linkContent.AddComponentParameter(53, "Text", "Favorites");
            // FavoritesCount is the value ProfileLayout patches when favorites change, so this
            // entry updates without the summary being reloaded.
            linkContent.AddComponentParameter(54, "SubText", ProfileSummary.FavoritesCount.ToString());
            linkContent.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.AddMarkupContent(55, "\n    \t");
        __builder.OpenElement(56, "li");
        __builder.AddAttribute(57, "b-bq0fvabtzr");
        __builder.OpenComponent<NavLink>(58);
        // Profile and Settings show no subtext because no count is passed to them.
        __builder.AddComponentParameter(59, "href", "/my-settings");
        __builder.AddAttribute(60, "ChildContent", (RenderFragment)(linkContent =>
        {
            linkContent.OpenComponent<ImageWithText>(61);
            linkContent.AddComponentParameter(62, "TestId", "link-to-settings");
            linkContent.AddComponentParameter(63, "Text", "Settings");
            linkContent.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.AddMarkupContent(64, "\n\t    ");
        __builder.OpenElement(65, "li");
        __builder.AddAttribute(66, "b-bq0fvabtzr");
        // The sign-out entry is a plain Button rather than a NavLink, so it never shows as active
        // and doesn't navigate by itself.
        __builder.OpenComponent<Button>(67);
        __builder.AddComponentParameter(68, "TestId", "sign-out-button");
        __builder.AddComponentParameter(69, "ClassName", "no-border sign-out");
        __builder.AddComponentParameter(70, "Text", "Sign Out");
        // Wrapping OnSignOut with this as the receiver re-renders the menu after the parent's
        // handler finishes. With ProfileLayout, that handler is SignOutAsync.
        __builder.AddComponentParameter(71, "OnClick", EventCallback.Factory.Create(this, OnSignOut));
        __builder.CloseComponent();
        __builder.CloseElement();

        // These two closes end the ul and the wrapping div opened at the top.
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
