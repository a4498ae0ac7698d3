/*
 * Returns a comment report with its Id and timestamps; the comment, reporter, reason, explanation
 * and DeletedAt are all nullable, so a client must handle each being absent.
 */
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class CommentReportResponseDto
    {
        public long Id { get; set; }
        public long? CommentId { get; set; }
        public long? ReporterUserProfileId { get; set; }
        public ReportReason? Reason { get; set; }
        public string? Explanation { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
