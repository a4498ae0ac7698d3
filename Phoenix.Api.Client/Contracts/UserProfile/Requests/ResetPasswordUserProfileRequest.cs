/*
 * Password reset data: the token, the new password, and the caller's IP and time.
 */
namespace Phoenix.Contracts.UserProfile.Requests;

public record ResetPasswordUserProfileRequest(string IpAddress, DateTime ExecutedTime, string Token, string Password);
