/*
 * Two invoice payment states; Unpaid is 0 and so is the default.
 */
namespace Phoenix.Invoices.Contracts.Enums;

public enum InvoicePaymentStatus
{
    Unpaid,
    Paid
}
