/*
 * Slim user profile with id, contact details and their verification flags, and names. Its strings
 * and Phone start as empty values rather than null.
 */
using Phoenix.Common.Types;

namespace Phoenix.Contracts.UserProfile.Responses;

public class BasicUserProfile
{
    public long Id { get; set; }
    public string Email { get; set; } = "";
    public PhoneNumber Phone { get; set; } = new();
    public bool IsEmailVerified { get; set; }
    public bool IsPhoneVerified { get; set; }
    public string Username { get; set; } = "";
    public string GivenName { get; set; } = "";
    public string LastName { get; set; } = "";
}
