/*
 * Wraps a sequence of listing ids in an immutable positional record.
 */
namespace Phoenix.Contracts.BidAction.Responses;

public record ListingIdsByBidActionResponse(IEnumerable<long> ListingIds);
