/*
 * Popup shown after an auction is added to the watchlist, letting the user pick how to be
 * notified. It renders three ToggleWithText groups: before the end, on new bids and on the end.
 * Each group holds Site, Email and SMS toggles built by RenderToggleItem. Each toggle writes its
 * checked state straight into the matching flag of one of watchlistDto's three setting groups, so
 * the object fills in as the user clicks. A link leads to the settings page, the close icon raises
 * ModalCancel, and "Save to Watchlist" raises ModalOk.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Frontend.Components.Modals;

public class SaveToWatchlistModal : ComponentBase
{
    /// <summary>
    /// Added as a valueless attribute on each element and markup block written here, including
    /// inside the toggle rows, so the isolated style rules match them.
    /// </summary>
    private const string CssScope = "b-n7ki20r10n";

    [Parameter] public EventCallback ModalOk { get; set; }

    [Parameter] public long ListingId { get; set; }

    [Parameter] public EventCallback ModalCancel { get; set; }

    [Parameter] public EventCallback OnBid { get; set; }

    [Parameter] public string[] CarImages { get; set; }
    [Inject] private WatchlistService WatchlistService { get; set; }
    
    /// <summary>
    /// Created once per component instance and never replaced, so the toggle lambdas built on every
    /// render all write into the same object for the component's lifetime.
    /// </summary>
    private WatchlistDto watchlistDto = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "modal");
        builder.AddAttribute(2, "tabindex", "-1");
        builder.AddAttribute(3, "id", "myModal");
        builder.AddAttribute(4, "style", "display:block");
        builder.AddAttribute(5, "aria-modal", "true");
        builder.AddAttribute(6, "role", "dialog");
        builder.AddAttribute(7, CssScope);

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "modal-dialog modal-dialog-centered modal-dialog-scrollable normal-dialog");
        builder.AddAttribute(10, CssScope);

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "modal-content");
        builder.AddAttribute(13, CssScope);

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "modal-header");
        builder.AddAttribute(16, CssScope);
        builder.OpenComponent<Button>(17);
        builder.AddComponentParameter(18, "Image", "/Assets/Icons/delete.svg");
        builder.AddComponentParameter(19, "ClassName", "close");
        // Passing the existing ModalCancel callback to the factory wraps it, so the close icon
        // runs the parent's cancel handler directly.
        builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create(this, ModalCancel));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(21, "\n\n\t\t\t\n\t\t\t");

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "modal-body px-0");
        builder.AddAttribute(24, CssScope);
        builder.AddMarkupContent(25, $"<div class=\"title-wrapper\" {CssScope}><h3 {CssScope}>Save to watchlist</h3>\n\t\t\t\t\t<p {CssScope}>This auction has been added to your watchlist.<br {CssScope}> Get notification about this listing not to miss a thing:</p></div>\n\t\t\t\t");

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "content-wrapper");
        builder.AddAttribute(28, CssScope);

        builder.OpenComponent<ToggleWithText>(29);
        builder.AddComponentParameter(30, "Text", "Before end");
        builder.AddComponentParameter(31, "SubText", "Notify me 1 hour before this auction ends");
        // ChildContent is a RenderFragment, so the three rows are produced when ToggleWithText
        // renders its child content, using the builder it passes in rather than this outer one.
        builder.AddAttribute(32, "ChildContent", new RenderFragment(toggles =>
        {
            // The sequence arguments 0, 1 and 2 tell the rows apart inside the fragment. The ids
            // differ across all three groups ("site", "site2", "site3" and so on), so no two
            // OldToggle instances in the modal share an Id.
            RenderToggleItem(toggles, 0, "Site", "site", isChecked => watchlistDto.BeforeEnd.SiteNotification = isChecked);
            RenderToggleItem(toggles, 1, "Email", "email", isChecked => watchlistDto.BeforeEnd.EmailNotification = isChecked);
            RenderToggleItem(toggles, 2, "SMS", "sms", isChecked => watchlistDto.BeforeEnd.SMSNotification = isChecked);
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(33, "\n\n\t\t\t\t\t");

        builder.OpenComponent<ToggleWithText>(34);
        builder.AddComponentParameter(35, "Text", "New bids");
        builder.AddComponentParameter(36, "SubText", "Notify me when there are new bids");
        builder.AddAttribute(37, "ChildContent", new RenderFragment(toggles =>
        {
            // The setter lambdas read the watchlistDto field at click time, so each click updates
            // NewBids on the current object.
            RenderToggleItem(toggles, 0, "Site", "site2", isChecked => watchlistDto.NewBids.SiteNotification = isChecked);
            RenderToggleItem(toggles, 1, "Email", "email2", isChecked => watchlistDto.NewBids.EmailNotification = isChecked);
            RenderToggleItem(toggles, 2, "SMS", "sms2", isChecked => watchlistDto.NewBids.SMSNotification = isChecked);
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(38, "\n\n\t\t\t\t\t");

        builder.OpenComponent<ToggleWithText>(39);
        builder.AddComponentParameter(40, "Text", "On end");
        builder.AddComponentParameter(41, "SubText", "Notify me with the auction results");
        builder.AddAttribute(42, "ChildContent", new RenderFragment(toggles =>
        {
            RenderToggleItem(toggles, 0, "Site", "site3", isChecked => watchlistDto.OnEnd.SiteNotification = isChecked);
            RenderToggleItem(toggles, 1, "Email", "email3", isChecked => watchlistDto.OnEnd.EmailNotification = isChecked);
            RenderToggleItem(toggles, 2, "SMS", "sms3", isChecked => watchlistDto.OnEnd.SMSNotification = isChecked);
        }));
        builder.CloseComponent();

        builder.CloseElement();

        builder.AddMarkupContent(43, "\n\t\t\t\t");

        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "info-wrapper");
        builder.AddAttribute(46, CssScope);
        builder.OpenComponent<ImageWithText>(47);
        builder.AddComponentParameter(48, "ClassName", "simple");
        builder.AddComponentParameter(49, "Image", "/Assets/Icons/info-b.svg");
        builder.AddComponentParameter(50, "Text", "You can always change the notification settings in your");
        builder.CloseComponent();
        builder.AddMarkupContent(51, "\n\t\t\t\t\t");
        // NavLink gets class and href as parameters. Following the "Settings page" link navigates
        // to /my-settings without raising ModalOk or ModalCancel.
        builder.OpenComponent<NavLink>(52);
        builder.AddComponentParameter(53, "class", "link");
        builder.AddComponentParameter(54, "href", "/my-settings");
        builder.AddAttribute(55, "ChildContent", new RenderFragment(link =>
            link.AddMarkupContent(0, "\n\t\t\t\t\t\tSettings page\n\t\t\t\t\t")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(56, "\n\t\t\t\t");

        builder.OpenComponent<Button>(57);
        builder.AddComponentParameter(58, "ClassName", "dark");
        builder.AddComponentParameter(59, "Image", "/Assets/Icons/close-square.svg");
        builder.AddComponentParameter(60, "Text", "Save to Watchlist");
        // The click raises ModalOk with no arguments.
        builder.AddComponentParameter(61, "OnClick", EventCallback.Factory.Create(this, () => ModalOk.InvokeAsync()));
        builder.CloseComponent();

        // These four calls close, in order, modal-body, modal-content, modal-dialog and the outer
        // modal div.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Emits one labelled toggle row. toggleChecked becomes the OldToggle's ToggleChecked
    /// parameter, so the caller's lambda decides which watchlist flag a click updates. CssScope is
    /// a const, so this static method can use it.
    /// </summary>
    private static void RenderToggleItem(RenderTreeBuilder builder, int sequence, string label, string id, Action<bool> toggleChecked)
    {
        // OpenRegion gives the row its own numbering space, so the fixed numbers 0 to 6 inside can
        // repeat across the three calls in one fragment without clashing in the diff.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "toggle-item");
        builder.AddAttribute(2, CssScope);
        // The label goes into raw markup rather than an encoded text node; the callers pass the
        // fixed strings Site, Email and SMS.
        builder.AddMarkupContent(3, $"<span {CssScope}>{label}</span>\n\t\t\t\t\t\t\t");
        builder.OpenComponent<OldToggle>(4);
        builder.AddComponentParameter(5, "Id", id);
        builder.AddComponentParameter(6, "ToggleChecked", toggleChecked);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }
}
