/*
 * Plain holder for paged listing results per site section and the selected country codes; it has
 * no logic, so whoever sets a property decides when it is refreshed or cleared.
 */
namespace Phoenix.Website.Frontend.Services;

using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using static Phoenix.Website.Shared.Dtos.Listing.ListingDto;

public class LocalStateContainer
{
    public ListingPagedDto? HomeListings { get; set; }

    public ListingPagedDto? LiveAuctionListings { get; set; }

    public ListingPagedDto? PreviewListings { get; set; }

    public ListingPagedDto? ResultListings { get; set; }

    public ListingPagedDto? AvailableNowListings { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null, so callers can add codes without a check.
    /// </summary>
    public List<CountryCode> SelectedCountryCodes { get; set; } = new();
}
