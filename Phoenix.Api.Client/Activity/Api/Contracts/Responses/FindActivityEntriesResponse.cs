/*
 * One page of activity-entry results: the offset, the total count and the ActivityEntry items.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Activity.Api.Contracts.Responses;

public class FindActivityEntriesResponse: PagedResponse<Models.ActivityEntry>
{
}
