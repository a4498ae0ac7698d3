/*
 * A component made only of parameters that describe a tip on a listing: status flags, bid flags, a
 * type and number, seller details, tip text and a click callback. It has no logic of its own, so
 * every value comes from the parent.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Profile.Listings;

public class ListingTip: ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public bool IsCarOnAuction { get; set; }

    [Parameter]
    public bool IsBid { get; set; }

    [Parameter]
    public bool IsActive { get; set; }

    [Parameter]
    public bool IsPending { get; set; }

    [Parameter]
    public bool IsRejected { get; set; }
    
    [Parameter]
    public bool IsAccepted { get; set; }
    
    [Parameter]
    public bool IsEnded { get; set; }
    
    [Parameter]
    public bool IsHighestBid { get; set; }

    [Parameter]
    public bool IsBidHighest { get; set; }

    [Parameter]
    public string Type { get; set; }

    [Parameter]
    public string Number { get; set; }

    /// <summary>
    /// Falls back to the information icon path when the parent passes no TipIcon.
    /// </summary>
    [Parameter]
    public string TipIcon { get; set; } = "/Assets/Icons/information.svg";

    [Parameter]
    public string SellerImage { get; set; } 

    [Parameter]
    public string SellerName { get; set; }

    [Parameter]
    public string SellerText { get; set; }

    /// <summary>
    /// This callback takes no payload, so the parent receives no listing data from the click.
    /// </summary>
    [Parameter]
    public EventCallback OnClick { get; set; }

    [Parameter]
    public string TipText { get; set; }

    [Parameter]
    public string TipSubText { get; set; }
}
