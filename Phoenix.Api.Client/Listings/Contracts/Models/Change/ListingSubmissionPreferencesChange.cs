/*
 * Change payload for a seller's price and history preferences: expected price, an optional reserve
 * with its flag, and a currency. It also has two flags, each paired with a list of URLs, for other
 * listings and for past auctions. Nothing here ties a flag to its list.
 */
using Phoenix.Common.Enums;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingSubmissionPreferencesChange
{
    public decimal? ExpectedPrice { get; set; }

    public bool? HasReservePrice { get; set; }
    public decimal? ExpectedReservePrice { get; set; }

    public CurrencyCode? CurrencyCode { get; set; }

    public bool? HasOtherListings { get; set; }
    public List<string> OtherListingURLs { get; set; }

    public bool? HasPastAuctions { get; set; }
    public List<string> PastAuctionURLs { get; set; }
}
