/*
 * Positional patch record whose four fields are all nullable, so each can be passed as null.
 */
namespace Phoenix.Contracts.BidAction.Requests;

public record PatchBidActionRequest(
    long? ListingId,
    long? UserProfileId,
    decimal? MaxAmount,
    decimal? Increment
);
