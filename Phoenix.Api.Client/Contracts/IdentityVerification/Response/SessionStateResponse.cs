/*
 * Immutable record giving a session's id and its state as plain text.
 */
namespace Phoenix.Contracts.IdentityVerification.Response;

public record SessionStateResponse(string SessionId, string State);
