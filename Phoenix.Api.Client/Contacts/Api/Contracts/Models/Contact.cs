/*
 * Stored contact that extends TimedEntity with five contact fields, which default to empty strings
 * and a new PhoneNumber instead of null.
 */
using Phoenix.Base.Contracts;
using Phoenix.Common.Types;

namespace Phoenix.Contacts.Api.Contracts.Models
{
    public class Contact:TimedEntity
    {
        public string FullName { get; set; } = "";
        public string Email { get; set; } = "";
        public PhoneNumber Phone { get; set; } = new();
        public string Subject { get; set; } = "";
        public string Message { get; set; } = "";
    }
}
