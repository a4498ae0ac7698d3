/*
 * Records one vote on a comment: the voter profile, the target comment id, a string value and its
 * time.
 */
namespace Phoenix.Contracts.Comment.Models;

#region <<< Usings >>>

using System;

#endregion

public class CommentVote
{
    #region <<< Properties >>>

    public long Id { get; set; }
    public long VoterUserProfileId { get; set; }
    public long CommentId { get; set; }
    public string Value { get; set; }
    public DateTime Time { get; set; }

    #endregion
}
