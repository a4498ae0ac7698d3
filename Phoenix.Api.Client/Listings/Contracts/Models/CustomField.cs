/*
 * Free-form key and value string pair used by ListingPublic.CustomFields.
 */
namespace Phoenix.Listings.Contracts.Models;

public class CustomField
{
    public string Key { get; set; } = "";
    public string Value { get; set; } = "";
}
