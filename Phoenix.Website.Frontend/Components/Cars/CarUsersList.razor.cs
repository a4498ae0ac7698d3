/*
 * Renders a row of bidder avatars followed by a counter of distinct bidders for one listing. Each
 * string in HighestBidderAvatars becomes a CarUser showing that image. The count shown is computed
 * from the injected BiddingService at render time and is not taken from the UsersCounter
 * parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Cars;

public class CarUsersList : ComponentBase
{
    [Parameter]
    public string? ClassName { get; set; }
    
    [Parameter]
    public string? Symbol { get; set; }
    
    [Parameter]
    public string? Text { get; set; }

    [Parameter]
    public string UsersCounter { get; set; } = "";
    
    [Parameter] 
    public EventCallback OnClick { get; set; }

    [Parameter]
    public string[] HighestBidderAvatars { get; set; } = Array.Empty<string>();
    
    [Parameter]
    public long ListingId { get; set; }
    
    [Inject]
    public BiddingService BiddingService { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "items-list " + ClassName);
        builder.AddAttribute(2, "b-ny9rrznafu");

        // Every avatar in the loop uses the same sequence number and has no key, so when the array
        // changes the renderer matches CarUser instances by position.
        foreach (var avatar in HighestBidderAvatars)
        {
            builder.OpenComponent<CarUser>(3);
            builder.AddComponentParameter(4, "Image", avatar);
            builder.CloseComponent();
        }

        // Bids are reduced to one per Username before counting, so five bids from two users give
        // "2"; the figure is recomputed on every render.
        var bidderCount = BiddingService.GetBids(ListingId).DistinctBy(bid => bid.Username).Count();

        builder.OpenComponent<CarUserCounter>(5);
        builder.AddComponentParameter(6, "Symbol", Symbol);
        builder.AddComponentParameter(7, "Text", Text);
        builder.AddComponentParameter(8, "UsersCounter", bidderCount.ToString());
        builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create(this, OnClick));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
