/*
 * Change payload for an offer: user profile, listing, amount with currency, notes and status, each
 * nullable or a string left null until set.
 */
using Phoenix.Common.Enums;

namespace Phoenix.Listings.Contracts.Models.Change;

public class OfferChange
{
    public long? UserProfileId { get; set; }
    public long? ListingId { get; set; }
    public decimal? Amount { get; set; }
    public CurrencyCode? CurrencyCode { get; set; }
    public string Notes { get; set; }
    public OfferStatus? Status { get; set; }
}
