/*
 * Contract for listing DTOs that carry a listing id with public listing data.
 */
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Shared.Dtos.Listing
{
    public interface IProfileListingDto
    {
        long ListingId { get; set; }
        ListingPublicDto Public { get; set; }
    }
}
