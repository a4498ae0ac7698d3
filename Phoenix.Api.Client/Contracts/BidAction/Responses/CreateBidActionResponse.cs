/*
 * Creation result, in which the bid, client secret and transaction id may each be null.
 */
namespace Phoenix.Contracts.BidAction.Responses;

public class CreateBidActionResponse
{
    public BidActionResponse? BidAction { get; set; }
    public string? ClientSecret { get; set; }
    public string? TransactionId { get; set; }
}
