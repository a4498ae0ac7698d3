/*
 * Positional record pairing an Email with a Code, both non-nullable strings.
 */
namespace Phoenix.Contracts.PhoneVerification.Requests;

public record SendVerifyRequest(string Email, string Code);
