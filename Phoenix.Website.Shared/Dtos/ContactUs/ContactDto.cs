/*
 * Carries a contact form submission; the phone defaults to country US with prefix +1, and all
 * other strings start empty.
 */
using Phoenix.Common.Enums;
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.ContactUs
{
    public class ContactDto
    {
        public string FullName { get; set; } = "";
        public string Email { get; set; } = "";

        public PhoneNumber Phone { get; set; } = new PhoneNumber { CountryCode = CountryCode.US, Prefix = "+1" };

        public string Subject { get; set; } = "";
        public string Message { get; set; } = "";
    }
}
