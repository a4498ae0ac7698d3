/*
 * Identifies one user profile by its int id.
 */
namespace Phoenix.Contracts.UserProfile.Requests;

public record GetUserProfileRequest(int Id);
