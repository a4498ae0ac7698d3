/*
 * Carries a listing id, a reply target id and rich text, which starts as RichText.Empty rather
 * than null.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class NewCommentDto
    {
        public long ListingId { get; set; }
        public long ReplyCommentId { get; set; }

        public RichText Text { get; set; } = RichText.Empty;
    }
}
