/*
 * Shows a listing's full bid history in a dialog. The outer tree hosts a DialogFrame and hands it
 * two fragments. The body lists every bid in the listing's auction currency. The footer shows the
 * listing title with a reserve badge.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Modals;

/// <summary>
/// displays inside a modal
/// </summary>
public class BidHistoryModal : Dialog
{
	/// <summary>
	/// Required because both fragments read from it: Public.Auction.CurrencyCode feeds the bid list
	/// and Public.Title feeds the footer heading.
	/// </summary>
	[Parameter]
	public required ListingDto Listing { get; set; }
	/// <summary>
	/// Defaults to an empty list, so an unset parameter still hands BidHistoryList a list instead
	/// of null.
	/// </summary>
	[Parameter]
	public List<BidDto> Bids { get; set; } = new ();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DialogFrame>(0);
		builder.AddComponentParameter(1, "For", (BaseDialog)this);
		builder.AddComponentParameter(2, "ClassName", "modal info-modal bid-history-dialog");
		// Body and Footer are method groups, so they read the current Listing and Bids only when
		// DialogFrame renders them.
		builder.AddAttribute(3, "Body", (RenderFragment)RenderBody);
		builder.AddAttribute(4, "Footer", (RenderFragment)RenderFooter);
		builder.CloseComponent();
	}

	private void RenderBody(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "bid-history-list-wrapper");
		builder.OpenComponent<BidHistoryList>(2);
		builder.AddComponentParameter(3, "Bids", Bids);
		builder.AddComponentParameter(4, "Currency", Listing.Public.Auction.CurrencyCode);
		builder.AddComponentParameter(5, "ShowAll", true);
		builder.CloseComponent();
		builder.CloseElement();
	}

	private void RenderFooter(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "h4");
		builder.AddContent(1, Listing.Public.Title);
		builder.CloseElement();
		builder.AddMarkupContent(2, "\n\t\t");
		builder.OpenComponent<ReserveBadge>(3);
		builder.AddComponentParameter(4, "Listing", Listing);
		builder.AddComponentParameter(5, "NoReserveOnly", true);
		builder.CloseComponent();
	}
}
