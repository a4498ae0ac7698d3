/*
 * User profile search request adding nothing to the base FindRequest.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.UserProfiles.Api.Contracts.Request;

public class FindUserProfilesRequest:FindRequest
{

}
