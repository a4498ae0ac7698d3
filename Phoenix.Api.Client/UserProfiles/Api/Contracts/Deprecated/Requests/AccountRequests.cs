/*
 * Two request bodies that each carry a URL, one with an optional email and one with a profile id.
 */
namespace Phoenix.UserProfiles.Api.Contracts.Deprecated.Requests;

public class ForgotPasswordRequest
{
    public string URL { get; set; } = "";
    public string? Email { get; set; }
}

public class SendEmailVerificationRequest
{
    public string URL { get; set; } = "";
    public long UserProfileId { get; set; }
}
