/*
 * Pairs a mentioned user profile id with a cached username that defaults to empty.
 */
namespace Phoenix.Contracts.Comment.Models;

#region <<< Usings >>>


#endregion

public class CommentMention
{
    #region <<< Properties >>>

    public long Id { get; set; }
    public long UserProfileId { get; set; }
    public string CachedUsername { get; set; } = "";

    #endregion
}
