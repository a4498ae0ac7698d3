/*
 * A comment report as returned: nullable references and reason, with creation, modification and
 * optional deletion times.
 */
using Phoenix.Base.Contracts.Enums;

namespace Phoenix.Contracts.CommentReport.Responses;

public record CommentReportResponse(long Id, long? CommentId, long? ReporterUserProfileId, ReportReason? Reason, string Explanation, DateTime CreatedAt, DateTime ModifiedAt, DateTime? DeletedAt);
