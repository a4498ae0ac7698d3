/*
 * Reuses the FindRequest base unchanged as the contact search request.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Contacts.Api.Contracts.Requests;

public class FindContactsRequest:FindRequest
{
}
