/*
 * Second paged wrapper of UserProfileResponse, structurally identical to FindUserProfilesResponse.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.UserProfile.Responses;

public class UserProfilesPagedResponse : PagedResponse<UserProfileResponse>
{

}
