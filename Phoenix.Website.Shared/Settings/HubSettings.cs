/*
 * Holds a hub URL string, empty by default rather than null.
 */
namespace Phoenix.Website.Shared.Settings;

#nullable enable

public class HubSettings
{
    public string URL { get; set; } = "";
}
