/*
 * An offer made by a user profile id, with an amount and a creation time.
 */
namespace Phoenix.Listings.Contracts.Models;

public class ListingOffer
{
    public long UserProfileId { get; set; }
    public decimal Amount { get; set; }
    public DateTime CreatedAt { get; set; }
}
