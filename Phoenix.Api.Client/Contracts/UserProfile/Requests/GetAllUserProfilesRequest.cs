/*
 * Paged request for listing user profiles, adding nothing to the paging base.
 */
using Phoenix.Contracts.Base;

namespace Phoenix.Contracts.UserProfile.Requests;

public class GetAllUserProfilesRequest : PagedRequest
{
}
