/*
 * Search request for bid actions, adding nothing to the inherited FindRequest members.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Contracts.BidAction.Requests;

public class FindBidActionsRequest : FindRequest
{
    
}
