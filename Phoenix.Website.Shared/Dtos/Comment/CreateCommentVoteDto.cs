/*
 * Carries a vote on a comment: voter and comment ids, a Thumb value, and liked and disliked flags.
 */
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class CreateCommentVoteDto
    {
        public long VoterUserProfileId { get; set; }
        public long CommentId { get; set; }
        public bool IsUserLiked { get; set; }
        public bool IsUserDisliked { get; set; }
        public Thumb Value { get; set; }
    }
}
