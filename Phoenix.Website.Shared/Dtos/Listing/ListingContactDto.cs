/*
 * Carries only a contact's full name, which is empty by default.
 */
namespace Phoenix.Website.Shared.Dtos.Listing
{
    public class ListingContactDto
    {
        public string FullName { get; set; } = "";
    }
}
