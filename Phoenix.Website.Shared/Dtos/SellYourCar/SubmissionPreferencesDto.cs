/*
 * Seller's price expectations and currency for a submission, plus links to other current listings
 * and past auctions.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Dtos.SellYourCar;

public class SubmissionPreferencesDto
{
    public decimal ExpectedPrice { get; set; }
    /// <summary>
    /// Nothing here ties ExpectedReservePrice to this flag; the amount holds 0 unless set, whether
    /// or not the flag is true.
    /// </summary>
    public bool HasReservePrice { get; set; }
    public decimal ExpectedReservePrice { get; set; }
    public CurrencyCode CurrencyCode { get; set; }

    /// <summary>
    /// Each Has* flag sits beside its URL list; both lists start empty and the flags do not clear
    /// them.
    /// </summary>
    public bool HasOtherListings { get; set; }
    public bool HasPastAuctions { get; set; }
    public List<string> OtherListingURLs { get; set; } = [];
    public List<string> PastAuctionURLs { get; set; } = [];
}
