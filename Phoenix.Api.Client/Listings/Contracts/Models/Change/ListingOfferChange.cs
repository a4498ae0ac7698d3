/*
 * Change payload for an offer on a listing: amount, creation time and user profile id, all
 * nullable.
 */
using Phoenix.Common.Enums;
using System;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingOfferChange
{
    public decimal? Amount { get; set; }
    public DateTime? CreatedAt { get; set; }
    public long? UserProfileId { get; set; }
}
