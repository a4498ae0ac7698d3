/*
 * Accepts one optional TeamNotes string, which may be null.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public partial class ValviViaColumn : ComponentBase
{
    [Parameter]
    public string? TeamNotes { get; set; }
}
