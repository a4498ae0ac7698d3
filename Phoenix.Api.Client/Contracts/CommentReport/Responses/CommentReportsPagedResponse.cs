/*
 * Paged list of comment reports, built on the base contracts' generic PagedResponse.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Contracts.CommentReport.Responses;

public class CommentReportsPagedResponse : PagedResponse<CommentReportResponse>;
