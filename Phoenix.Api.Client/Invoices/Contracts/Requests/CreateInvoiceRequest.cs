/*
 * Request body for creating an invoice; the wrapped InvoiceChange starts non-null.
 */
using Phoenix.Invoices.Contracts.Models.Change;

namespace Phoenix.Invoices.Contracts.Requests;

public class CreateInvoiceRequest
{
    public InvoiceChange Invoice { get; set; } = new();
}
