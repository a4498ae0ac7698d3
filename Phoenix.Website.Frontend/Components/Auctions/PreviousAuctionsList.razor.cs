/*
 * Code-behind for a previous-auctions list wrapper that takes child content and a test id.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Auctions;

public partial class PreviousAuctionsList : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public string? TestId { get; set; }
}
