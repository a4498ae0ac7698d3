/*
 * Holds a session's Url and SessionId, both defaulting to empty strings.
 */
namespace Phoenix.Website.Shared.Dtos;

public class IdentityVerificationSessionDto
{
    public string Url { get; set; } = string.Empty;
    public string SessionId { get; set; } = string.Empty;
}
