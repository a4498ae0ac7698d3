/*
 * Specializes PagedResponse with Contact items and adds no members of its own.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Contacts.Api.Contracts.Models;

namespace Phoenix.Contacts.Api.Contracts.Responses;

public class FindContactsResponse : PagedResponse<Contact>
{  
}
