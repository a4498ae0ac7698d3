/*
 * Carries the extended details of a listing: a city-level location, team and seller notes, lists
 * of highlights, flaws, modifications and other included items, service and ownership history, and
 * exterior, interior and video media. The text fields are Localized<string> values rather than
 * plain strings. Every member starts non-null, either as Localized<string>.Empty or as a new empty
 * list, so consumers can enumerate without null checks.
 */
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Dtos.Address;
using Phoenix.Website.Shared.Dtos.Image;
using Phoenix.Website.Shared.Dtos.OwnershipHistoryEntry;
using Phoenix.Website.Shared.Dtos.ServiceHistoryEntry;
using Phoenix.Website.Shared.Dtos.Video;

namespace Phoenix.Website.Shared.Dtos.Details
{
    public class ListingDetailsDto
    {
        /// <summary>
        /// Uses CityAddressDto, so only country, state, city and postal code are carried here, not
        /// street lines or coordinates.
        /// </summary>
        public CityAddressDto Address { get; set; } = new CityAddressDto();

        public Localized<string> TeamsNotes { get; set; } = Localized<string>.Empty;
        public Localized<string> SellerNotes { get; set; } = Localized<string>.Empty;

        public List<Localized<string>> Highlights { get; set; } = new List<Localized<string>>();
        public List<Localized<string>> KnownFlaws { get; set; } = new List<Localized<string>>();
        public List<Localized<string>> Modifications { get; set; } = new List<Localized<string>>();

        public List<ServiceHistoryEntryDto> KnownServiceHistory { get; set; } = new List<ServiceHistoryEntryDto>();
        public List<OwnershipHistoryEntryDto> OwnershipHistory { get; set; } = new List<OwnershipHistoryEntryDto>();

        public List<Localized<string>> OtherItemsIncluded { get; set; } = new List<Localized<string>>();

        public List<ImageDto> ExteriorImages { get; set; } = new List<ImageDto>();
        public List<ImageDto> InteriorImages { get; set; } = new List<ImageDto>();

        public List<VideoDto> Videos { get; set; } = new List<VideoDto>();
    }
}
