/*
 * Renders a "Service History" section that shows each service entry as a row with a wrench icon
 * and the entry's en-gb description text.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Shared.Dtos.ServiceHistoryEntry;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class ServiceHistory : ComponentBase
{
    [Parameter]
    public List<ServiceHistoryEntryDto> ServiceHistoryEntries { get; set; } = [];

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "service-history-container");
        __builder.AddAttribute(2, "b-7eiosbbk8d");
        __builder.AddMarkupContent(3, "<div class=\"header\" b-7eiosbbk8d><h2 class=\"heading-2\" b-7eiosbbk8d>Service History</h2></div>\n\t\t");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "data-list icon-and-text");
        __builder.AddAttribute(6, "b-7eiosbbk8d");
        // An empty list still renders the heading and an empty list container.
        foreach (var entry in ServiceHistoryEntries)
        {
            __builder.OpenComponent<ImageWithText>(7);
            __builder.AddComponentParameter(8, "Image", "/Assets/Icons/wrench.svg");
            // Description is read as a map from culture key to text. A missing "en-gb" key or a
            // null value shows as an empty string rather than failing.
            __builder.AddComponentParameter(9, "SubText", ((Dictionary<string, string>)entry.Description).GetValueOrDefault("en-gb") ?? "");
            __builder.CloseComponent();
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
