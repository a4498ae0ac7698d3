/*
 * Set entry pairing a type name with its data serialized as JSON; both are nullable.
 */
namespace Phoenix.Contracts.CustomSets.Models;

public class SetEntry
{
    public string? TypeName { get; set; }
    public string? DataAsJSON { get; set; }
}
