/*
 * Mutable request with two optional strings, SessionId and Topic, either possibly null.
 */
namespace Phoenix.Contracts.IdentityVerification.Request;

public class CompleteSessionRequest
{
    public string? SessionId { get; set; }

    public string? Topic { get; set; }
}
