using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class ValviViaColumn : ComponentBase
{
    [Parameter]
    public string? TeamNotes { get; set; }
}
