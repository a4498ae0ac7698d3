/*
 * Returns bids as a required, init-only sequence of BidResponse items, without paging fields.
 */
namespace Phoenix.Contracts.Bid.Responses;

public class  GetAllBidsResponse
{
    public required IEnumerable<BidResponse> Items { get; init; }
}
