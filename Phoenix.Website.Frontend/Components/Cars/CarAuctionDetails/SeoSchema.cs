/*
 * Puts a JSON-LD script into the page head through HeadContent, built from the listing's public
 * data as a CarSchema; nothing is rendered while Listing is null. CreateSchema copies listing
 * fields across, builds the page URL from the site's base URI, maps the usage unit to a UN/CEFACT
 * unit code and lets the auction status choose the price and availability.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Schema;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

/// <summary>
/// Describes the listing to search engines: a schema.org Car (<see cref="CarSchema"/>) as JSON-LD in the page head.
/// </summary>
public class SeoSchema : ComponentBase
{
	[Inject] protected NavigationManager NavigationManager { get; set; } = null!;

	[Parameter] public ListingDto? Listing { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (Listing is null)
			return;

		builder.OpenComponent<HeadContent>(0);
		builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(head =>
		{
			head.OpenElement(2, "script");
			head.AddAttribute(3, "type", "application/ld+json");
			head.AddMarkupContent(4, JsonSerializer.Serialize(CreateSchema(Listing.Public)));
			head.CloseElement();
		}));
		builder.CloseComponent();
	}

	private CarSchema CreateSchema(ListingPublicDto listing)
	{
		// BaseUri ends with a slash, so lot 1042 with slug "red-coupe" gives BaseUri +
		// "listing/1042/red-coupe"; the same URL is used for url and mainEntityOfPage.
		var url = NavigationManager.BaseUri + $"listing/{listing.LotNumber}/{listing.Slug}";
		var status = listing.Auction.Status;
		// Miles map to SMI, hours to HUR, and any other unit to KMT. Sold and SoldPrivately give
		// the sale price, and every other status gives the cached highest bid. Only Pending and
		// AvailableNow count as InStock; every other status is SoldOut.
		return new CarSchema
		{
			name = listing.Title,
			description = listing.Description,
			image = listing.Images.Select(i => ImageUtility.GetScaledImage(i.Path, 1500, 1500, 80, "")).ToArray(),
			url = url,
			mainEntityOfPage = url,
			color = listing.Exterior,
			itemCondition = "https://schema.org/UsedCondition",
			vehicleIdentificationNumber = listing.IdentificationNumber,
			vehicleInteriorColor = listing.Interior,
			vehicleModelDate = listing.Year.ToString(),
			model = listing.ModelName,
			brand = new Brand { name = listing.BrandName },
			mileageFromOdometer = new MileageFromOdometer
			{
				value = listing.Usage.Value,
				unitCode = listing.Usage.Unit switch
				{
					VehicleUsageUnit.Mi => "SMI",
					VehicleUsageUnit.Hrs => "HUR",
					_ => "KMT",
				},
			},
			vehicleEngine = new VehicleEngine { name = listing.Engine },
			offers = new Offer
			{
				price = status is ListingAuctionStatus.Sold or ListingAuctionStatus.SoldPrivately ? listing.Auction.SalePrice : listing.Cache.HighestBid,
				priceCurrency = listing.Auction.CurrencyCode.ToString(),
				availability = status is ListingAuctionStatus.Pending or ListingAuctionStatus.AvailableNow
					? "https://schema.org/InStock"
					: "https://schema.org/SoldOut",
			},
		};
	}
}
