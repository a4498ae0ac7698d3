/*
 * Immutable positional record that identifies one bid action by an int Id.
 */
namespace Phoenix.Contracts.BidAction.Requests;

public record GetBidActionRequest(int Id);
