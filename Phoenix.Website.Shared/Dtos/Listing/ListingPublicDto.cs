/*
 * Gathers a listing's data: lot number, slug and title, brand and model, condition, descriptive
 * text, address, vehicle identification, appearance, usage and drivetrain, technical details,
 * features, flags, media, auction state and cached counters. Nested objects and lists are created
 * on construction, so a fresh instance can be read or serialized without null checks. Enum members
 * such as Condition, IdentificationType, TransmissionType and DriveOrientation have no initializer
 * and so start at their zero member.
 */
using Phoenix.Base.Shared;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Core.Entities.Implementations.Listings.Vehicles;
using Phoenix.Listings.Contracts.Enums;
using Phoenix.Website.Shared.Dtos.Address;

namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ListingPublicDto
    {
        public long LotNumber { get; set; }
        public string Slug { get; set; } = "";
        public string Title { get; set; } = "";

        public string BrandName { get; set; } = "";
        public string ModelName { get; set; } = "";

        public ListingCondition Condition { get; set; }

        public List<string> Highlights { get; set; } = new List<string>();

        public string Description { get; set; } = "";
        public List<string> Tags { get; set; } = new List<string>();

        public string CarfaxURL { get; set; } = "";
        /// <summary>
        /// A full AddressDto with street lines and coordinates, unlike the city-level address in
        /// ListingDetailsDto.
        /// </summary>
        public AddressDto Address { get; set; } = new AddressDto();

        //identification
        public LegalEntityType LegalEntityType { get; set; }
        public int Year { get; set; }
        public string IdentificationNumber { get; set; } = "";
        public VehicleIdentificationType IdentificationType { get; set; }

        //appearance
        public string Exterior { get; set; } = "";
        public string Interior { get; set; } = "";

        //performance
        public VehicleUsage Usage { get; set; } = new VehicleUsage();
        /// <summary>
        /// Held separately from Usage; both start as new VehicleUsage instances.
        /// </summary>
        public VehicleUsage ActualUsage { get; set; } = new VehicleUsage();
        public bool IsEngineUsageActual { get; set; }
        public bool IsTotalUsageUnknown { get; set; }
        public string Engine { get; set; } = "";
        public string EngineNumber { get; set; } = "";
        public string TransaxleModel { get; set; } = "";
        public string Power { get; set; } = "";
        public VehicleTransmissionType TransmissionType { get; set; }
        /// <summary>
        /// Uses the DriveOrientation enum from the vehicle entities namespace, so an unset value
        /// reads Left.
        /// </summary>
        public DriveOrientation DriveOrientation { get; set; }

        //technical details
        public string Suspension { get; set; } = "";
        public string Brakes { get; set; } = "";

        //features
        public List<string> SafetyFeatures { get; set; } = new List<string>();
        public List<string> ComfortFeatures { get; set; } = new List<string>();
        public List<string> ExteriorFeatures { get; set; } = new List<string>();
        public List<string> AdditionalItems { get; set; } = new List<string>();
        /// <summary>
        /// Holds CustomFieldDto key and value pairs beyond the fixed fields above.
        /// </summary>
        public List<CustomFieldDto> CustomFields { get; set; } = new List<CustomFieldDto>();

        public bool IsFeatured { get; set; }
        public bool IsUnlisted { get; set; }

        public List<ListingImageDto> Images { get; set; } = new List<ListingImageDto>();
        public List<FileReference> Videos { get; set; } = new List<FileReference>();

        /// <summary>
        /// Auction and Cache are nested objects created here, so their dates, prices and counts
        /// read as defaults until they are filled.
        /// </summary>
        public ListingAuctionDto Auction { get; set; } = new ListingAuctionDto();
        public ListingCacheDto Cache { get; set; } = new ListingCacheDto();
    }
}
