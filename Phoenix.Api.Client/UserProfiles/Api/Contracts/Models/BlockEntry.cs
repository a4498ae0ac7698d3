/*
 * Blocking pattern with flags for whether it targets emails, usernames or both, and an enabled
 * switch.
 */
using Phoenix.Base.Contracts;

namespace Phoenix.UserProfiles.Api.Contracts.Models;

public class BlockEntry : Entity
{
    public string Pattern { get; set; } = "";
    public bool ForEmails { get; set; }
    public bool ForUsernames { get; set; }
    public bool IsEnabled { get; set; }
}
