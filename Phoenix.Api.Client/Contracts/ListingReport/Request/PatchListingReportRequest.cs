/*
 * Same fields as the create request, but all are nullable, so any subset may be given.
 */
namespace Phoenix.Contracts.ListingReport.Request;

using Phoenix.Base.Contracts.Enums;

public record PatchListingReportRequest(
    long? ListingId,
    long? ReporterUserProfileId,
    ReportReason? Reason,
    string? Explanation);
