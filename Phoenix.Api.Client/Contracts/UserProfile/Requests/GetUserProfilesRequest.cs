/*
 * Asks for several user profiles at once by their long ids.
 */
namespace Phoenix.Contracts.UserProfile.Requests;

public record GetUserProfilesRequest(IEnumerable<long> UserIds);
