/*
 * Holds one free-form key and value pair, both empty by default.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class CustomFieldDto
    {
        public string Key { get; set; } = "";
        public string Value { get; set; } = "";
    }
}
