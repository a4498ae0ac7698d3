/*
 * Positional record wrapping any enumerable sequence of BasicUserProfile entries.
 */
using System.Collections.Generic;

namespace Phoenix.Contracts.UserProfile.Responses;

public record GetBasicUserProfilesResponse(IEnumerable<BasicUserProfile> Items);
