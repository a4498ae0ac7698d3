/*
 * Carries only a listing id, fixed once set through its init-only accessor.
 */
namespace Phoenix.Contracts.BidAction.Requests;

public class GetAllBidActionsRequest
{
    public long ListingId { get; init; }
}
