/*
 * Mutable request carrying one optional tracking string, null when not supplied.
 */
namespace Phoenix.Contracts.IdentityVerification.Request;

public class CreateSessionRequest
{
    public string? UserTrackingId { get; set; }
}
