/*
 * Carries the fields for a new contact; every property is nullable, so any of them may be left
 * unset.
 */
using Phoenix.Common.Types;

namespace Phoenix.Contacts.Api.Contracts.Models.Change
{
    public class ContactChange
    {
        public string? FullName { get; set; }
        public string? Email { get; set; }
        public PhoneNumber? Phone { get; set; }
        public string? Subject { get; set; }
        public string? Message { get; set; }
    }
}
