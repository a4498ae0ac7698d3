/*
 * Immutable record returning a session's id, token and URL together as strings.
 */
namespace Phoenix.Contracts.IdentityVerification.Response;

public record CreateSessionResponse(string SessionId, string SessionToken, string SessionUrl);
