/*
 * Paged response of BlockEntry items, with nothing added to the base.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.UserProfiles.Api.Contracts.Models;

namespace Phoenix.UserProfiles.Api.Contracts.Responses;

public class FindBlockEntriesResponse : PagedResponse<BlockEntry>
{

}
