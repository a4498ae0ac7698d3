/*
 * Holds a session id and token as strings, both empty by default.
 */
namespace Phoenix.Website.Shared.Types;

#nullable enable

public class YotiSession
{
    public string SessionId { get; set; } = "";
    public string SessionToken { get; set; } = "";
}
