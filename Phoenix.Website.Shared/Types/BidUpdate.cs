/*
 * Immutable value record describing one bid event together with an updated auction end time.
 */
namespace Phoenix.Website.Shared.Types;

#nullable enable

public record BidUpdate(
    long SequenceId,
    long ListingId,
    long BidderId,
    decimal BidAmount,
    DateTimeOffset Timestamp,
    DateTimeOffset UpdatedEndTime);
