/*
 * Read model of a report: Id, CreatedAt and ModifiedAt are always set, while the other fields,
 * including DeletedAt, may be null.
 */
namespace Phoenix.Contracts.ListingReport.Response;

using Phoenix.Base.Contracts.Enums;

public record ListingReportResponse(
        long Id,
        long? ListingId,
        long? ReporterUserProfileId,
        ReportReason? Reason,
        string? Explanation,
        DateTime CreatedAt,
        DateTime ModifiedAt,
        DateTime? DeletedAt)
{

}
