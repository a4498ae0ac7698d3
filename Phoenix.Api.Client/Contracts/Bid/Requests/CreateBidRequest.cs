/*
 * Positional record for placing a bid, carrying the IP address as a string.
 */
namespace Phoenix.Contracts.Bid.Requests;

public record CreateBidRequest(
    long ListingId,
    long UserProfileId,
    decimal Amount,
    string IpAddress
);
