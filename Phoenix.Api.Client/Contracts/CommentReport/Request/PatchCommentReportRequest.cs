/*
 * Patch of a comment report whose comment, reporter and reason fields are nullable.
 */
using Phoenix.Base.Contracts.Enums;

namespace Phoenix.Contracts.CommentReport.Request;

public record PatchCommentReportRequest(long? CommentId, long? ReporterUserProfileId, ReportReason? Reason, string Explanation);
