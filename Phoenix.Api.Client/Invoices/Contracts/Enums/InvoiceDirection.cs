/*
 * Invoice direction with Outgoing 1 and Incoming 2, so the default 0 names no member.
 */
namespace Phoenix.Invoices.Contracts.Enums;

public enum InvoiceDirection
{
    Outgoing = 1,
    Incoming = 2
}
