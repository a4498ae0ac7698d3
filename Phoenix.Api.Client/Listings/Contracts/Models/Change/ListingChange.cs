/*
 * Top-level change payload for a listing. It holds a device key, the user profile ids of the
 * people tied to the listing, the phase, category ids, and one nested change object per area:
 * submission, terms, documentation, media, catalog and public data, plus a source. No property has
 * a default, so the reference and nullable ones start null.
 */
using Phoenix.Common.Enums;
using Phoenix.Listings.Contracts.Enums;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingChange
{
    public string DeviceKey { get; set; }

    public long? OwnerUserProfileId { get; set; }
    public long? BuyerUserProfileId { get; set; }
    public long? SpecialistUserProfileId { get; set; }
    public long? AdminUserProfileId { get; set; }
    public long? WriterUserProfileId { get; set; }
    public long? AgentUserProfileId { get; set; }

    public ListingPhase? Phase { get; set; }

    public ListingSubmissionChange Submission { get; set; }
    public ListingTermsChange Terms { get; set; }
    public ListingDocumentationChange Documentation { get; set; }
    public ListingMediaChange Media { get; set; }
    public ListingCatalogChange Catalog { get; set; }
    public ListingSource Source { get; set; }
    public ListingPublicChange Public { get; set; }

    public List<long> CategoryIds { get; set; }
}
