/*
 * Change payload for a listing's catalog work: notes, a review, and the description, listing and
 * preparation statuses wrapped in TimedChange. Every property is a reference type with no default,
 * so each starts null.
 */
using Phoenix.Listings.Contracts.Enums;
using Phoenix.Listings.Contracts.Requests;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingCatalogChange
{
    public string Notes { get; set; }
    public TimedChange<CompletionStatus> DescriptionStatus { get; set; }
    public TimedChange<CompletionStatus> ListingStatus { get; set; }
    public TimedChange<ListingPreparationStatus> PreparationStatus { get; set; }
    public ListingReview Review { get; set; }
}
