/*
 * Records one user's Thumb vote on a comment, with the vote's own id and time.
 */
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class CommentVoteDto
    {
        public long Id { get; set; }
        public long VoterUserProfileId { get; set; }
        public long CommentId { get; set; }
        public Thumb Value { get; set; }
        public DateTime Time { get; set; }
    }
}
