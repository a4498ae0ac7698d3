/*
 * Request body for updating an invoice; the wrapped InvoiceChange starts non-null.
 */
using Phoenix.Invoices.Contracts.Models.Change;

namespace Phoenix.Invoices.Contracts.Requests;

public class UpdateInvoiceRequest
{
    public InvoiceChange Invoice { get; set; } = new();
}
