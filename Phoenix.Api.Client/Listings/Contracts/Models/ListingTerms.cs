/*
 * Holds a listing's stored terms: contract number, document lists, notes and agent name. The
 * contract, fee and title statuses are each paired with a modification time through Timed<T>. It
 * also holds the reserve price and entry fee with their currencies, preview settings and custom
 * fields. The Timed wrappers, lists and strings all start non-null.
 */
using Phoenix.Base.Contracts.Enums;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Listings.Contracts.Enums;
using System.Collections.Generic;

namespace Phoenix.Listings.Contracts.Models;

public class ListingTerms
{
    public long ContractNumber { get; set; }

    public Timed<CompletionStatus> ContractStatus { get; set; } = new();
    public Timed<PaymentStatus> SellerFeeStatus { get; set; } = new();
    public Timed<PaymentStatus> BuyerFeeStatus { get; set; } = new();
    public Timed<CompletionStatus> TitleStatus { get; set; } = new();
    public List<FileReference> ConsignmentAgreementDocuments { get; set; } = new();
    public List<FileReference> TitleAgreementDocuments { get; set; } = new();
    public List<FileReference> OtherDocuments { get; set; } = new();

    public string Notes { get; set; } = "";

    public string AgentName { get; set; } = "";

    public decimal ReservePrice { get; set; }
    public CurrencyCode ReservePriceCurrencyCode { get; set; }

    public decimal EntryFee { get; set; }
    public CurrencyCode EntryFeeCurrencyCode { get; set; }

    public bool HasPreview { get; set; }
    /// <summary>
    /// PreviewDurationInDays is an int with no range check here, and HasPreview is stored
    /// separately from it.
    /// </summary>
    public int PreviewDurationInDays { get; set; }
    public string PhotographySource { get; set; } = "";
    public string ContactNumber { get; set; } = "";

    public List<CustomField> CustomFields { get; set; } = new();
}
