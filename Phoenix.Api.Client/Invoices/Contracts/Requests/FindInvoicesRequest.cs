/*
 * Invoice search request that adds no members to FindRequest and only gives invoice searches their
 * own type.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Invoices.Contracts.Requests;

public class FindInvoicesRequest : FindRequest
{

}
