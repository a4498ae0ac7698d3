/*
 * Passes a listing and its tip content (icon, text, subtext and duration) into the card body. The
 * class has no logic of its own; IsSet defaults to false and IsData defaults to true.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Profile.Listings;

public partial class ListingCardContent: ComponentBase
{
    [Parameter]
    public required ListingDto Listing { get; set; } = new ListingDto();

    [Parameter]
    public bool IsSet { get; set; } = false;

    [Parameter]
    public bool IsData { get; set; } = true;

    [Parameter]
    public string TabTipIcon { get; set; }

    [Parameter]
    public string TabTipText { get; set; }

    [Parameter]
    public string TabTipSubText { get; set;}

    [Parameter]
    public string Duration { get; set; }

}
