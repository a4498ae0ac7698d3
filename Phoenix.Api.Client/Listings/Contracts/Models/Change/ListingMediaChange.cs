/*
 * Change payload for a listing's media: notes, source, shooting and completion statuses, and two
 * image lists. Unlike the other members, both image lists start as empty lists rather than null.
 */
using Phoenix.Listings.Contracts.Enums;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingMediaChange
{
    public string Notes { get; set; }
    public ListingMediaSource? Source { get; set; }
    public TimedChange<ListingMediaShootingStatus> ShootingStatus { get; set; }
    public TimedChange<CompletionStatus> Status { get; set; }
    public List<ListingImage> SellerProvidedImages { get; set; } = new();
    public List<ListingImage> ExternallyProvidedImages { get; set; } = new();
}
