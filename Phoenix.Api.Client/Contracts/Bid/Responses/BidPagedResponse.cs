/*
 * Specializes PagedResponse with BidResponse items and adds no members.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.Bid.Responses;

public class BidPagedResponse : PagedResponse<BidResponse>
{
    
}
