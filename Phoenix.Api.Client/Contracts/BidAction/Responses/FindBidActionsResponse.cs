/*
 * Paged list of BidAction model objects, whereas BidActionPagedResponse pages response objects
 * instead.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Contracts.BidAction.Models;

namespace Phoenix.Contracts.BidAction.Responses;

public class FindBidActionsResponse : PagedResponse<Phoenix.Contracts.BidAction.Models.BidAction>
{
    
}
