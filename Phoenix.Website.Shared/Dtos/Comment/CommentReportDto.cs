/*
 * Files a report against a comment with a ReportReason value and a free-text explanation that is
 * empty by default.
 */
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class CommentReportDto
    {
        public long CommentId { get; set; }
        public long ReporterUserProfileId { get; set; }
        public ReportReason Reason { get; set; }
        public string Explanation { get; set; } = "";
    }
}
