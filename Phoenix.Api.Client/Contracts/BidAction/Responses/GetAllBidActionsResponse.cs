/*
 * Initializers must set BidActions, though the value they set may itself be null.
 */
namespace Phoenix.Contracts.BidAction.Responses;

public class GetAllBidActionsResponse
{
    public required IEnumerable<BidActionResponse>? BidActions { get; init; }
}
