/*
 * Change payload for the public face of a listing. It covers title, slug, year, brand and model
 * names, description, address and vehicle details, plus feature lists, custom fields, images and
 * videos. It also nests the auction and cache changes and carries featuring and visibility flags.
 * Value-type members are nullable and the rest have no initializers, so a new instance has every
 * property null.
 */
using Phoenix.Base.Contracts.Models.Change;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Listings.Contracts.Enums;
using System.Collections.Generic;
using VehicleUsage = Phoenix.Listings.Contracts.Models.VehicleUsage;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingPublicChange
{
    public LegalEntityType? LegalEntityType { get; set; }

    public string Slug { get; set; }

    public string Title { get; set; }
    public int? Year { get; set; }

    public string BrandName { get; set; }
    public string ModelName { get; set; }

    public List<string> Highlights { get; set; }

    public string Description { get; set; }
    public List<string> Tags { get; set; }

    public string CarfaxURL { get; set; }

    public AddressChange Address { get; set; }

    public VehicleIdentificationType? IdentificationType { get; set; }
    public string IdentificationNumber { get; set; }
    public string Exterior { get; set; }
    public string Interior { get; set; }

    public VehicleTransmissionType? TransmissionType { get; set; }

    public VehicleUsage Usage { get; set; }
    public VehicleUsage ActualUsage { get; set; }
    public DriveOrientation? DriveOrientation { get; set; }

    public string Engine { get; set; }
    public string EngineNumber { get; set; }
    public string TransaxleModel { get; set; }
    public string Power { get; set; }
    public string Suspension { get; set; }
    public string Brakes { get; set; }

    public List<string> SafetyFeatures { get; set; }
    public List<string> ComfortFeatures { get; set; }
    public List<string> ExteriorFeatures { get; set; }
    public List<string> AdditionalItems { get; set; }

    public List<CustomField> CustomFields { get; set; }

    public List<ListingImage> Images { get; set; }
    public List<FileReference> Videos { get; set; }

    public ListingAuctionChange Auction { get; set; }
    public ListingCacheChange Cache { get; set; }

    public bool? IsEngineUsageActual { get; set; }

    public bool? IsTotalUsageUnknown { get; set; }

    /// <summary>
    /// FeatureOrderIndex is a separate nullable value, so it can be set in a payload without also
    /// setting IsFeatured.
    /// </summary>
    public bool? IsFeatured { get; set; }
    public int? FeatureOrderIndex { get; set; }
    public bool? IsUnlisted { get; set; }

    public ListingCondition? Condition { get; set; }
}
