/*
 * Root listing entity that links people by user profile ids and splits its data into submission,
 * terms, documentation, media, catalog and public sections, each created as a new object.
 * CategoryIds and SearchDigest sit alongside these sections, and CategoryIds starts empty.
 */
using Phoenix.Base.Contracts;
using Phoenix.Common.Enums;

namespace Phoenix.Listings.Contracts.Models;

public class Listing : TimedEntity
{
    public string SubmissionKey { get; set; } = "";
    public string AuctionKey { get; set; } = ""; // Identifier given to us by Auctioneering API
    public string OwnerDeviceKey { get; set; } = ""; // Key to recognize the device on which the listing was submitted

    /// <summary>
    /// People are referenced only by long profile ids, each zero on a new instance, not by nested
    /// profile objects.
    /// </summary>
    public long ProjectNumber { get; set; }
    public long OwnerUserProfileId { get; set; }
    public long BuyerUserProfileId { get; set; }
    public long SpecialistUserProfileId { get; set; }
    public long AdminUserProfileId { get; set; }
    public long WriterUserProfileId { get; set; }
    public long AgentUserProfileId { get; set; }
    public ListingPhase Phase { get; set; }
    public ListingSubmission Submission { get; set; } = new();
    public ListingTerms Terms { get; set; } = new();
    public ListingDocumentation Documentation { get; set; } = new();
    public ListingMedia Media { get; set; } = new();
    public ListingCatalog Catalog { get; set; } = new();
    public ListingPublic Public { get; set; } = new();
    public List<long> CategoryIds { get; set; } = new();
    public string SearchDigest { get; set; } = "";
}
