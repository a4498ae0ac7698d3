/*
 * Catalog preparation state: internal notes, three timed statuses and a list of reviews. The
 * Requests namespace is imported because ListingReview lives there.
 */
using Phoenix.Listings.Contracts.Enums;
using Phoenix.Listings.Contracts.Requests;

namespace Phoenix.Listings.Contracts.Models;

public class ListingCatalog
{
    /// <summary>
    /// Notes on the catalog listing (not shown publicly)
    /// </summary>
    public string Notes { get; set; } = "";

    public Timed<CompletionStatus> DescriptionStatus { get; set; } = new();
    public Timed<CompletionStatus> ListingStatus { get; set; } = new();
    public Timed<ListingPreparationStatus> PreparationStatus { get; set; } = new();
    public List<ListingReview> Reviews { get; set; } = new();
}
