using Melnoro.Listings.Contracts.Models.Change;

namespace Melnoro.Listings.Contracts.Requests;

public class UpdateListingRequest
{
    public ListingChange Listing { get; set; } = new();
}
