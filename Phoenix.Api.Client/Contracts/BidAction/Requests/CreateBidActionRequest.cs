/*
 * Bid creation payload; BidAction starts as a new instance rather than null.
 */
using Phoenix.Contracts.BidAction.Models;

namespace Phoenix.Contracts.BidAction.Requests;

public class CreateBidActionRequest
{
    public string? TransactionId { get; set; }
    public CreateBidAction BidAction { get; set; } = new CreateBidAction();
}
