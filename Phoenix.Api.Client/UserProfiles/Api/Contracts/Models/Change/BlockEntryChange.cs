/*
 * Change shape of BlockEntry in which every field is nullable, so any field can be left unset.
 */
namespace Phoenix.UserProfiles.Api.Contracts.Models.Change;

public class BlockEntryChange
{
    public string? Pattern { get; set; }
    public bool? ForEmails { get; set; }
    public bool? ForUsernames { get; set; }
    public bool? IsEnabled { get; set; }
}
