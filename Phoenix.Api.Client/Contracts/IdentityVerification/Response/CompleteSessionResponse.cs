/*
 * Immutable record pairing a session id string with an integer Count.
 */
namespace Phoenix.Contracts.IdentityVerification.Response;

public record CompleteSessionResponse(string SessionId, int Count);
