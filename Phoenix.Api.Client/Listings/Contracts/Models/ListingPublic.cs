/*
 * Public-facing listing data: lot number, slug and title, vehicle specification strings and enums,
 * feature and tag lists, gallery media, and nested auction and cache objects. Every string starts
 * empty and every list and nested object starts as a new instance, so a fresh object has no null
 * members.
 */
using Phoenix.Base.Contracts.Models;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Listings.Contracts.Enums;

namespace Phoenix.Listings.Contracts.Models;

/// <summary>
/// Listing with data that is publicly shown on the website. Note this class may be serialized and stored as JSON.
/// </summary>
public class ListingPublic
{
    public long LotNumber { get; set; }
    public string Slug { get; set; } = "";
    public string Title { get; set; } = "";
    /// <summary>
    /// Brand name (Porsche)
    /// </summary>
    public string BrandName { get; set; } = "";
    /// <summary>
    /// Model (911 GT3 RSR 991)
    /// </summary>
    public string ModelName { get; set; } = "";
    /// <summary>
    /// Short highlight lines, kept apart from the longer Description text.
    /// </summary>
    public List<string> Highlights { get; set; } = new();
    public string Description { get; set; } = "";
    public int Year { get; set; }
    public LegalEntityType LegalEntityType { get; set; }
    public VehicleIdentificationType IdentificationType { get; set; }
    public VehicleTransmissionType TransmissionType { get; set; }
    public DriveOrientation DriveOrientation { get; set; }
    public ListingCondition Condition { get; set; }
    public List<string> Tags { get; set; } = new();
    public string CarfaxURL { get; set; } = "";
    /// <summary>
    /// Location uses the shared Address type, the same one used by submission contacts and user
    /// profiles.
    /// </summary>
    public Address Address { get; set; } = new();
    // Identity
    public string IdentificationNumber { get; set; } = "";
    // Exterior
    public string Exterior { get; set; } = "";
    // Interior
    public string Interior { get; set; } = "";
    // Miles/KM Indicated
    public VehicleUsage Usage { get; set; } = new();
    public VehicleUsage ActualUsage { get; set; } = new();
    public bool IsEngineUsageActual { get; set; }
    public bool IsTotalUsageUnknown { get; set; }
    // Engine
    public string Engine { get; set; } = "";
    public string EngineNumber { get; set; } = "";
    // Transaxle
    public string TransaxleModel { get; set; } = "";
    // Power
    public string Power { get; set; } = "";
    // Suspension
    public string Suspension { get; set; } = "";
    // Brakes
    public string Brakes { get; set; } = "";

    /// <summary>
    /// Each feature group is its own string list; CustomFields below holds any key and value pairs
    /// beyond these fixed fields.
    /// </summary>
    public List<string> SafetyFeatures { get; set; } = new();
    public List<string> ComfortFeatures { get; set; } = new();
    public List<string> ExteriorFeatures { get; set; } = new();
    public List<string> AdditionalItems { get; set; } = new();
    public List<CustomField> CustomFields { get; set; } = new();

    /// <summary>
    /// Feature flag and its ordering index; FeatureOrderIndex is a plain int, zero on a new
    /// instance.
    /// </summary>
    public bool IsFeatured { get; set; }
    public int FeatureOrderIndex { get; set; }
    public bool IsUnlisted { get; set; }
    /// <summary>
    /// Public gallery
    /// </summary>
    public List<ListingImage> Images { get; set; } = new();
    /// <summary>
    /// Videos
    /// </summary>
    public List<FileReference> Videos { get; set; } = new();
    /// <summary>
    /// Auction settings and cached counters are nested here, so they travel with this public data
    /// and with any JSON stored from it.
    /// </summary>
    public ListingAuction Auction { get; set; } = new();
    public ListingCache Cache { get; set; } = new();
}
