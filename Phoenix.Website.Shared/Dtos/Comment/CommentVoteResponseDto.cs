/*
 * Returns two flags giving a user's liked and disliked state for a comment.
 */
namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class CommentVoteResponseDto
    {
        public bool IsUserLiked { get; set; }
        public bool IsUserDisliked { get; set; }
    }
}
