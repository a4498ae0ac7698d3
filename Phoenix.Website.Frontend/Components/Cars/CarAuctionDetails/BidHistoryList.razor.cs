/*
 * Lists the bids for a listing, showing the first entry of Bids as the winning box and every later
 * entry as an older bid, all formatted in the given currency.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Dtos.Bidding;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class BidHistoryList : ComponentBase
{
	[Parameter] public List<BidDto> Bids { get; set; } = new();
	[Parameter] public CurrencyCode Currency { get; set; }
	[Parameter] public int VisibleBidCount { get; set; } = 5;
	[Parameter] public bool ShowAll { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "bid-history-list");
		builder.AddAttribute(2, "data-testid", "bid-history-list-wrapper");

		// The first element is rendered as the winning bid, so callers must pass the bids with the
		// winner first.
		if (Bids.Count > 0)
		{
			builder.OpenComponent<UserBidBox>(3);
			builder.AddComponentParameter(4, "ClassName", "winning");
			builder.AddComponentParameter(5, "TestId", "winning-bid-box");
			builder.AddComponentParameter(6, "IsWinningBid", true);
			builder.AddComponentParameter(7, "Bid", Bids[0]);
			builder.AddComponentParameter(8, "Currency", Currency);
			builder.CloseComponent();
		}

		foreach (var bid in Bids.Skip(1))
		{
			builder.OpenComponent<UserBidBox>(9);
			builder.AddComponentParameter(10, "ClassName", "old");
			builder.AddComponentParameter(11, "TestId", "old-bid-box");
			builder.AddComponentParameter(12, "IsWinningBid", false);
			builder.AddComponentParameter(13, "Bid", bid);
			builder.AddComponentParameter(14, "Currency", Currency);
			builder.CloseComponent();
		}

		builder.CloseElement();
	}

	protected override void OnParametersSet()
	{
		// Unless ShowAll is set, the Bids parameter is replaced by its first VisibleBidCount
		// entries before rendering; with the default of 5 and eight bids, one winning box and four
		// older boxes appear.
		Bids = ShowAll ? Bids : Bids.Take(VisibleBidCount).ToList();
	}
}
