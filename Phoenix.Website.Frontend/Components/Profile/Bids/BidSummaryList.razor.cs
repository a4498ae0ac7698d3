/*
 * Declares only the inputs a parent sets for a bid summary; bid amounts, time and date arrive as
 * display strings and are never parsed here.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Profile.Bids;

public partial class BidSummaryList : ComponentBase
{
	[Parameter]
	public bool IsHighestBid { get; set; }

	[Parameter]
	public bool IsEnded { get; set; }

	[Parameter]
	public string ClassName { get; set; }

	[Parameter]
	public string HighestBid { get; set; }

	[Parameter]
	public string Bids { get; set; }

	[Parameter]
	public string Time { get; set; }

	[Parameter]
	public string Date { get; set; }

	/// <summary>
	/// This default is kept whenever the parent passes no user name.
	/// </summary>
	[Parameter]
	public string UserName { get; set; } = "Winer123";
}
