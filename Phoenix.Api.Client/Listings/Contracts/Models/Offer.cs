/*
 * Holds an offer a user made on a listing: amount and currency, notes, status, and creation,
 * modification and deletion times. Notes has no default, so it starts null, and DeletedAt is
 * nullable.
 */
using Phoenix.Common.Enums;
using System;

namespace Phoenix.Listings.Contracts.Models;

public class Offer
{
    public long Id { get; set; }
    public long UserProfileId { get; set; }
    public long ListingId { get; set; }
    public decimal Amount { get; set; }
    public CurrencyCode CurrencyCode { get; set; }
    public string Notes { get; set; }
    public OfferStatus Status { get; set; }

    public DateTime CreatedAt { get; set; }
    public DateTime ModifiedAt { get; set; }
    public DateTime? DeletedAt { get; set; }
}
