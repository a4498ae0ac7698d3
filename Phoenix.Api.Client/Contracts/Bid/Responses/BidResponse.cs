/*
 * Bid view in which every property is required and init-only, so an object initializer must set
 * all eight and none can change afterwards.
 */
namespace Phoenix.Contracts.Bid.Responses;

public class BidResponse
{
    public required long ListingId { get; init; }
    public required long BidActionId { get; init; }
    public required long UserProfileId { get; init; }
    public required DateTime CreatedAt { get; init; }
    public required decimal Amount { get; init; }
    public required string CachedAvatar { get; init; }
    public required string CachedUsername { get; init; }
    public required bool IsAbsentee { get; init; }
} 
