/*
 * Input for creating a bid action; the cached avatar and name are nullable, and every other field
 * stays zero or false when unset.
 */
namespace Phoenix.Contracts.BidAction.Models;

public class CreateBidAction
{
    public long ListingId { get; set; }
    public long UserProfileId { get; set; }
    public string? CachedUserProfileAvatar { get; set; }
    public string? CachedUserProfileName { get; set; }
    public decimal MaxAmount { get; set; }
    public decimal Amount { get; set; }
    public decimal Increment { get; set; }
    public bool AllowReserveJump { get; set; }
}
