/*
 * Carries a new comment's listing id and rich text, plus a reply target and a list of mention
 * suggestions, both nullable.
 */
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class CreateCommentDto
    {
        public long ListingId { get; set; }

        public long? ReplyToCommentId { get; set; }

        public List<UserMentionSuggestionDto>? MentionUserProfileIds { get; set; }

        public RichText Text { get; set; }
    }
}
