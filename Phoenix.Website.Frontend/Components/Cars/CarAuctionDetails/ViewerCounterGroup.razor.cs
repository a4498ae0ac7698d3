/*
 * Displays two counters side by side, auction views and watchers, separated by a vertical line.
 * Both counts arrive as preformatted strings and are written out as text without parsing, so the
 * parent decides their number format.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class ViewerCounterGroup : ComponentBase
{
    [Parameter]
    public string? ClassName { get; set; }

    [Parameter]
    public string? AuctionViewsCount { get; set; }

    [Parameter]
    public string? FavoritedCount { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // A null ClassName leaves the class as "auction-viewer-wrap " with a trailing space.
        __builder.AddAttribute(1, "class", "auction-viewer-wrap " + ClassName);
        __builder.AddAttribute(2, "b-3d1cjyj9g0");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "wrapper");
        __builder.AddAttribute(5, "b-3d1cjyj9g0");
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "auction-wrapper");
        __builder.AddAttribute(8, "b-3d1cjyj9g0");
        __builder.AddMarkupContent(9, "<span b-3d1cjyj9g0>Auction views:</span>\n\t\t\t");
        // A null count renders nothing after the label. AddContent emits a text node, so the
        // string appears literally and not as markup.
        __builder.AddContent(10, AuctionViewsCount);
        __builder.CloseElement();
        __builder.AddMarkupContent(11, "\n\t\t<div class=\"vertical-line\" b-3d1cjyj9g0></div>\n\t\t");
        __builder.OpenElement(12, "div");
        __builder.AddAttribute(13, "class", "auction-wrapper");
        __builder.AddAttribute(14, "b-3d1cjyj9g0");
        __builder.AddMarkupContent(15, "<span b-3d1cjyj9g0>Watching:</span>\n\t\t\t");
        // FavoritedCount fills the counter labelled "Watching:", so the favourites total is what
        // users see as watchers.
        __builder.AddContent(16, FavoritedCount);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
