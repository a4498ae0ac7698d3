/*
 * Three nullable strings naming a session, a resource and a topic; none is required.
 */
namespace Phoenix.Contracts.IdentityVerification.Request;

public class SessionUpdatedRequest
{
    public string? SessionId { get; set; }

    public string? ResourceId { get; set; }

    public string? Topic { get; set; }
}
