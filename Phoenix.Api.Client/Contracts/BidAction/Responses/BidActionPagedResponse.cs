/*
 * Paged response of BidActionResponse items, declaring no members beyond PagedResponse.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.BidAction.Responses;

public class BidActionPagedResponse : PagedResponse<BidActionResponse>
{
    
}
