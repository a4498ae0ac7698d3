/*
 * Holds one invoice as the client receives it: direction, number, payment type, issue and payment
 * times, and the amounts in the invoice currency and again in a local currency. It also carries
 * the billing details of the client and the owner, and the line items. Identity and timestamps
 * come from TimedEntity. Strings and nested objects start non-null, so a new instance has empty
 * text, empty InvoicingInfo parts and no items.
 */
using System;
using System.Collections.Generic;
using Phoenix.Base.Contracts;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Invoices.Contracts.Enums;

namespace Phoenix.Invoices.Contracts.Models;

public class Invoice : TimedEntity
{
    public string DefaultLocale { get; set; } = "";

    public InvoiceDirection Direction { get; set; }
    public bool HasData { get; set; }

    public long Number { get; set; }
    public PaymentType PaymentType { get; set; }
    public CurrencyCode Currency { get; set; }
    public CurrencyCode LocalCurrency { get; set; }
    /// <summary>
    /// LocalCurrencyRate and LocalCurrencyTime describe the conversion to LocalCurrency. Nothing
    /// here derives the InLocalCurrency amounts below from them; every amount is stored as it is
    /// set.
    /// </summary>
    public decimal LocalCurrencyRate { get; set; }
    public DateTime LocalCurrencyTime { get; set; }

    public DateTime PaymentTime { get; set; }
    public DateTime IssueTime { get; set; }

    public decimal TaxBase { get; set; }
    public bool HasMultipleTaxRates { get; set; }
    public decimal TaxRate { get; set; }
    public decimal TaxAmount { get; set; }
    public decimal Total { get; set; }

    public decimal TaxBaseInLocalCurrency { get; set; }
    public decimal TaxAmountInLocalCurrency { get; set; }
    public decimal TotalInLocalCurrency { get; set; }

    public InvoicingInfo ClientInfo { get; set; } = new();
    public InvoicingInfo OwnerInfo { get; set; } = new();

    public long RecipientUserProfileId { get; set; }

    public InvoicePaymentStatus PaymentStatus { get; set; }

    public List<InvoiceItem> Items { get; set; } = new();
}
