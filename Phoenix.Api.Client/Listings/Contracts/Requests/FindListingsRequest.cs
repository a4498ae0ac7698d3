/*
 * Listing search request adding a single CategoryId and a CategoryIds list.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Listings.Contracts.Requests;

public class FindListingsRequest : FindRequest
{
    public long CategoryId { get; set; }
    public List<long> CategoryIds { get; set; } = new();
}
