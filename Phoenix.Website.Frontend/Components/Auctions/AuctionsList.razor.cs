/*
 * Code-behind for a list wrapper whose parameters supply child content, a test id and an optional
 * CSS class.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Auctions;

public partial class AuctionsList : ComponentBase
{
	[Parameter] public RenderFragment? ChildContent { get; set; }
	[Parameter] public string? TestId { get; set; }
	[Parameter] public string? ClassName { get; set; }
}
