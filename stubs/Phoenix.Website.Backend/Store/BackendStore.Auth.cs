// Stand-in backend: the accounts the site creates and what the identity service keeps beside them (the one-time
// e-mail and password-reset tokens and text-message codes it sent, when it last sent a verification e-mail, and the
// reCAPTCHA tokens the reCAPTCHA stand-in issued, until the backend checks them).
using System.Security.Cryptography;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Address;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    private readonly Dictionary<string, long> _emailTokens = new();
    private readonly Dictionary<string, long> _passwordResetTokens = new();
    private readonly Dictionary<long, string> _phoneCodes = new();
    private readonly Dictionary<long, DateTime> _lastVerificationEmails = new();
    private readonly Dictionary<string, string> _reCaptchaTokens = new(); // token -> the site key it was issued for

    public bool IsEmailTaken(string email) => Users.Any(u => string.Equals(u.User.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

    public bool IsUsernameTaken(string username) => Users.Any(u => string.Equals(u.User.Username, username, StringComparison.OrdinalIgnoreCase));

    public UserRecord AddUser(SignUpDto dto)
    {
        var user = new UserRecord
        {
            Password = dto.Password,
            User = new UserDto
            {
                Id = NextId(),
                Email = dto.Email.Trim().ToLowerInvariant(),
                Username = dto.Username,
                GivenNames = dto.FirstName,
                LastName = dto.LastName,
                Phone = dto.Phone,
                Address = new AddressDto(), // the profile pages read an address, empty until the person gives one
                JoinedDate = DateOnly.FromDateTime(DateTime.UtcNow),
                IsSubscribedToNewsletter = dto.AgreeToReceiveUpdates,
                ExternalId = Guid.NewGuid(),
            },
        };
        Users.Add(user);
        return user;
    }

    public string IssueEmailToken(UserRecord user)
    {
        _lastVerificationEmails[user.User.Id] = DateTime.UtcNow;
        return Issue(_emailTokens, user.User.Id);
    }

    public DateTime LastVerificationEmail(UserRecord user) =>
        _lastVerificationEmails.TryGetValue(user.User.Id, out var date) ? date : DateTime.MinValue;

    public UserRecord? UseEmailToken(string token) => Use(_emailTokens, token);

    public string IssuePasswordResetToken(UserRecord user) => Issue(_passwordResetTokens, user.User.Id);

    public UserRecord? UsePasswordResetToken(string token) => Use(_passwordResetTokens, token);

    public string IssuePhoneCode(UserRecord user) =>
        _phoneCodes[user.User.Id] = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");

    /// <summary>True (and the code is spent) when the code is the last one sent to this person.</summary>
    public bool UsePhoneCode(UserRecord user, string code) =>
        _phoneCodes.TryGetValue(user.User.Id, out var sent) && sent == code.Trim() && _phoneCodes.Remove(user.User.Id);

    public string IssueReCaptchaToken(string siteKey)
    {
        var token = NewToken();
        _reCaptchaTokens[token] = siteKey;
        return token;
    }

    /// <summary>True (and the token is spent) when the token was issued for this site key.</summary>
    public bool UseReCaptchaToken(string token, string siteKey) =>
        _reCaptchaTokens.TryGetValue(token, out var key) && key == siteKey && _reCaptchaTokens.Remove(token);

    private static string Issue(Dictionary<string, long> tokens, long userId)
    {
        var token = NewToken();
        tokens[token] = userId;
        return token;
    }

    private UserRecord? Use(Dictionary<string, long> tokens, string token) =>
        tokens.Remove(token, out var userId) ? FindUser(userId) : null;

    private static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
}
