/*
 * Names a mentioned user profile by id and cached username, which is empty by default.
 */
namespace Phoenix.Website.Shared.Dtos.Comment
{
    public class MentionDto
    {
        public long UserProfileId { get; set; }
        public string CachedUsername { get; set; } = "";
    }
}
