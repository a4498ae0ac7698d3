/*
 * One invoice line: a localized title, a unit price, a whole-number quantity and its own tax rate.
 * No line total is stored.
 */
using Phoenix.Common.Types;

namespace Phoenix.Invoices.Contracts.Models;

public class InvoiceItem
{
    public Localized<string> Title { get; set; } = Localized<string>.Empty;

    public decimal UnitPrice { get; set; }
    public int Quantity { get; set; }
    public decimal TaxRate { get; set; }
}
