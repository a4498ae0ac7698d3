/*
 * Confirmation popup for removing a saved filter, written as raw modal markup rather than through
 * the Dialog base. Everything it draws is fixed: a title and question, a filter label with an
 * icon, and a yellow note that the filter stops working in searches. The header's close icon
 * raises ModalCancel, and the "Remove anyway" button raises ModalOk. It keeps no visibility state,
 * so the popup shows whenever the parent renders it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Frontend.Components.Modals;

public class RemoveFilterModal : ComponentBase
{
    /// <summary>
    /// Added as a valueless attribute on each element and markup block written here, so the
    /// component's isolated style rules match them.
    /// </summary>
    private const string CssScope = "b-t2ayivqepb";

    [Parameter] public EventCallback ModalOk { get; set; }

    [Parameter] public int ListingId { get; set; }

    [Parameter] public EventCallback ModalCancel { get; set; }

    [Parameter] public EventCallback OnBid { get; set; }

    [Parameter] public string[] CarImages { get; set; }

    [Inject] private WatchlistService WatchlistService { get; set; }

    private WatchlistDto watchlistDto = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The inline display:block and aria-modal make the dialog visible as soon as it renders.
        // The nesting is modal, modal-dialog, modal-content, then the header and body, and it is
        // closed in reverse at the end.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "modal");
        builder.AddAttribute(2, "tabindex", "-1");
        builder.AddAttribute(3, "id", "myModal");
        builder.AddAttribute(4, "style", "display:block");
        builder.AddAttribute(5, "aria-modal", "true");
        builder.AddAttribute(6, "role", "dialog");
        builder.AddAttribute(7, CssScope);

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "modal-dialog modal-dialog-centered modal-dialog-scrollable small-dialog");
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
        // Passing an existing EventCallback to the factory wraps the parent's callback, so
        // clicking the close icon runs the parent's cancel handler.
        builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create(this, ModalCancel));
        builder.CloseComponent();
        builder.CloseElement();

        // Whitespace-only markup keeps the spacing between the header and body. Sequence numbers
        // keep rising in source order because the diff needs them fixed per position.
        builder.AddMarkupContent(21, "\n\n\t\t\t\n\t\t\t");

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "modal-body px-0");
        builder.AddAttribute(24, CssScope);
        builder.AddMarkupContent(25, $"<div class=\"title-wrapper\" {CssScope}><h3 {CssScope}>Remove filter</h3>\n\t\t\t\t\t<p {CssScope}>Are you sure you want to remove this filter?</p></div>\n\t\t\t\t");

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "content-wrapper");
        builder.AddAttribute(28, CssScope);
        builder.OpenComponent<ImageWithText>(29);
        builder.AddComponentParameter(30, "ClassName", "filter");
        builder.AddComponentParameter(31, "Image", "/Assets/Icons/filter-tick.svg");
        builder.AddComponentParameter(32, "Text", "Dream Porshe");
        builder.CloseComponent();
        builder.AddMarkupContent(33, "\n\t\t\t\t\t");
        builder.OpenComponent<ImageWithText>(34);
        builder.AddComponentParameter(35, "ClassName", "simple tips yellow");
        builder.AddComponentParameter(36, "Image", "/Assets/Icons/info-b.svg");
        builder.AddComponentParameter(37, "Text", "You will no longer be able to use this filter in searches");
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(38, "\n\t\t\t\t");

        builder.OpenComponent<Button>(39);
        builder.AddComponentParameter(40, "ClassName", "dark");
        builder.AddComponentParameter(41, "Text", "Remove anyway");
        // The lambda only forwards the click to ModalOk. No removal happens in this component; the
        // parent decides what "Remove anyway" does.
        builder.AddComponentParameter(42, "OnClick", EventCallback.Factory.Create(this, () => ModalOk.InvokeAsync()));
        builder.CloseComponent();

        // These four calls close, in order, modal-body, modal-content, modal-dialog and the outer
        // modal div; the header was closed earlier.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
