/*
 * Ids of listings to delete, exposed read-only and starting as an empty list.
 */
namespace Phoenix.Listings.Contracts.Requests;

public class DeleteListingsRequest
{
    public IReadOnlyList<long> Ids { get; set; } = new List<long>();
}
