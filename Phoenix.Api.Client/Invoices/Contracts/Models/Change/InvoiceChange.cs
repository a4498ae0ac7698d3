/*
 * Describes invoice changes in which every property is nullable and none has an initializer, so a
 * new instance carries only the values explicitly set. Client and owner details nest as
 * InvoicingInfoChange, which in turn nests an AddressChange.
 */
using System;
using System.Collections.Generic;
using Phoenix.Base.Contracts.Models.Change;
using Phoenix.Common.Enums;
using Phoenix.Invoices.Contracts.Enums;

namespace Phoenix.Invoices.Contracts.Models.Change
{
    public class InvoiceChange
    {
        public InvoiceDirection? Direction { get; set; }
        public bool? HasData { get; set; }
        public long? Number { get; set; }
        public InvoicingInfoChange? ClientInfo { get; set; }
        public InvoicingInfoChange? OwnerInfo { get; set; }
        /// <summary>
        /// Unlike the neighbouring members, Items holds full InvoiceItem objects rather than a
        /// dedicated change type.
        /// </summary>
        public List<InvoiceItem>? Items { get; set; }
        public PaymentType? PaymentType { get; set; }
        public CurrencyCode? Currency { get; set; }
        /// <summary>
        /// The local currency, its rate, its time and the InLocalCurrency amounts are independent
        /// nullables, and nothing here requires them to be set together.
        /// </summary>
        public CurrencyCode? LocalCurrency { get; set; }
        public decimal? LocalCurrencyRate { get; set; }
        public DateTime? LocalCurrencyTime { get; set; }
        public DateTime? PaymentTime { get; set; }
        public DateTime? IssueTime { get; set; }
        public decimal? TaxBase { get; set; }
        public bool? HasMultipleTaxRates { get; set; }
        public decimal? TaxRate { get; set; }
        public decimal? TaxAmount { get; set; }
        public decimal? Total { get; set; }
        public decimal? TaxBaseInLocalCurrency { get; set; }
        public decimal? TaxAmountInLocalCurrency { get; set; }
        public decimal? TotalInLocalCurrency { get; set; }
        public string? DefaultLocale { get; set; }
        public long? RecipientUserProfileId { get; set; }
        public InvoicePaymentStatus? PaymentStatus { get; set; }
    }

    /// <summary>
    /// Nested change for client or owner invoicing details, where each member is nullable.
    /// </summary>
    public class InvoicingInfoChange
    {
        public string? CompanyName { get; set; }
        public string? TaxNumber { get; set; }
        public string? FullName { get; set; }
        public AddressChange? Address { get; set; }
    }
}
