/*
 * Takes two flags from its parent and holds no logic of its own.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Profile.Bids;

public partial class BidsChart : ComponentBase
{
	[Parameter]
	public bool IsHighestBid { get; set; }

	[Parameter]
	public bool IsEnded { get; set; }
}
