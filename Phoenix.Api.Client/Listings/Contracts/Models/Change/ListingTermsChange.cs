/*
 * Change payload for a listing's terms. It holds the contract, fee and title statuses wrapped in
 * TimedChange, three groups of document references, notes and the agent name. It also holds a
 * reserve price and an entry fee, each with its own currency, plus preview settings and custom
 * fields. No property has a default, so each starts null.
 */
using Phoenix.Base.Contracts.Enums;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Listings.Contracts.Enums;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models.Change;

public class ListingTermsChange
{
    public TimedChange<CompletionStatus> ContractStatus { get; set; }

    public TimedChange<PaymentStatus> SellerFeeStatus { get; set; }
    public TimedChange<PaymentStatus> BuyerFeeStatus { get; set; }
    public TimedChange<CompletionStatus> TitleStatus { get; set; }

    public List<FileReference> ConsignmentAgreementDocuments { get; set; }
    public List<FileReference> TitleAgreementDocuments { get; set; }
    public List<FileReference> OtherDocuments { get; set; }

    public string Notes { get; set; }

    public string AgentName { get; set; }

    /// <summary>
    /// Each amount has its own currency field, so the reserve price and the entry fee can be sent
    /// in different currencies.
    /// </summary>
    public decimal? ReservePrice { get; set; }
    public CurrencyCode? ReservePriceCurrencyCode { get; set; }

    public decimal? EntryFee { get; set; }
    public CurrencyCode? EntryFeeCurrencyCode { get; set; }

    public bool? HasPreview { get; set; }
    public int? PreviewDurationInDays { get; set; }
    public string PhotographySource { get; set; }
    public string ContactNumber { get; set; }

    public List<CustomField> CustomFields { get; set; }
}
