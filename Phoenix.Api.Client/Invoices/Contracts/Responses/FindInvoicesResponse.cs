/*
 * Binds the paged response base to Invoice and adds no members of its own.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Invoices.Contracts.Models;

namespace Phoenix.Invoices.Contracts.Responses;

public class FindInvoicesResponse : PagedResponse<Invoice> { }
