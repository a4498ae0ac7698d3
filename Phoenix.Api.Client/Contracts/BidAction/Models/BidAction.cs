/*
 * Bid action model tying a user profile to a listing with an increment and a maximum amount.
 */
namespace Phoenix.Contracts.BidAction.Models;

public class BidAction
{
    public long Id { get; set; }
    public long ListingId { get; set; }
    public long UserProfileId { get; set; }
    public decimal Increment { get; set; }
    public decimal MaxAmount { get; set; }
    public DateTime CreatedAt { get; set; }
    public string CachedUsername { get; set; } = "";
    /// <summary>
    /// Unlike the other properties, Amount can only be set during initialization.
    /// </summary>
    public decimal Amount { get; init; }
    public string? CachedProfileImage { get; set; }
    public DateTime? DeletedAt { get; set; }
}
