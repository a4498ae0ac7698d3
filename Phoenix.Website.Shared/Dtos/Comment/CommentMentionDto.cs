/*
 * Names a mentioned user profile by its id and a cached username.
 */
namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class CommentMentionDto
    {
        public long UserProfileId { get; set; }
        public string CachedUsername { get; set; } = "";
    }
}
