/*
 * Positional record carrying one token string as an init-only Token property.
 */
namespace Phoenix.UserProfiles.Api.Contracts.Request;

public record ValidateReCaptchaRequest(
    string Token);
