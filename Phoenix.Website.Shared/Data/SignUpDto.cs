/*
 * Holds a registration form's credentials, names, phone, reCAPTCHA token and consent flags.
 * Strings default to empty and Phone to a new PhoneNumber, so nothing starts null.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Data;

public class SignUpDto
{
    public string Email { get; set; } = "";
    public string Username { get; set; } = "";
    public string Password { get; set; } = "";
    public string FirstName { get; set; } = "";
    public string LastName { get; set; } = "";
    public PhoneNumber Phone { get; set; } = new();
    public string ReCaptchaToken { get; set; } = "";
    public bool AgreeToTerms { get; set; }
    public bool AgreeToReceiveUpdates { get; set; }
    public bool UseReCaptchaFallback { get; set; }
}
