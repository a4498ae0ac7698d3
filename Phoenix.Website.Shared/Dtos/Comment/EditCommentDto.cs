/*
 * Carries a comment id and its new text as a nullable plain string.
 */
namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class EditCommentDto
    {
        public long Id { get; set; }
        public string? Text { get; set; }
    }
}
