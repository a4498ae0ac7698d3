/*
 * Billing details for one party of an invoice: company name, tax number, full name and an address,
 * all starting empty rather than null.
 */
using Phoenix.Base.Contracts.Models;

namespace Phoenix.Invoices.Contracts.Models;

public class InvoicingInfo
{
    public string CompanyName { get; set; } = "";
    public string TaxNumber { get; set; } = "";

    public string FullName { get; set; } = "";
    public Address Address { get; set; } = new();
}
