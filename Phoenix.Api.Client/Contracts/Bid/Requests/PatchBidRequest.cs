/*
 * Patch record whose four fields are all nullable, so each can be passed as null.
 */
namespace Phoenix.Contracts.Bid.Requests;

public record PatchBidRequest(
    long? ListingId,
    long? UserProfileId,
    decimal? Amount,
    string? IpAddress
);
