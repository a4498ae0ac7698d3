/*
 * Wraps one ContactChange, which starts as an empty instance rather than null.
 */
using Phoenix.Contacts.Api.Contracts.Models.Change;

namespace Phoenix.Contacts.Api.Contracts.Requests
{
    public class CreateContactRequest
    {
        public ContactChange Contact { get; set; } = new();
    }
}
