/*
 * Create request wrapping a ListingChange, initialized to an empty instance.
 */
using Phoenix.Listings.Contracts.Models.Change;

namespace Phoenix.Listings.Contracts.Requests;

public class CreateListingRequest
{
    public ListingChange Listing { get; set; } = new();
}
