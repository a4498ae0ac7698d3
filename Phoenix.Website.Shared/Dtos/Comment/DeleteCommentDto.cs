/*
 * Identifies the comment to delete by its id alone.
 */
namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class DeleteCommentDto
    {
        public long CommentId { get; set; }
    }
}
