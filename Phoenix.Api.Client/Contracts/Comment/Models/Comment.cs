/*
 * Holds one comment on a listing as a mutable model, with author details copied into cached
 * fields, vote tallies, erasure data, and its mentions and votes.
 */
namespace Phoenix.Contracts.Comment.Models;

#region <<< Usings >>>

using Phoenix.Common.Types;
using System;
using System.Collections.Generic;

#endregion

public class Comment
{
    #region <<< Properties >>>

    public long Id { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime ModifiedAt { get; set; }
    public DateTime? DeletedAt { get; set; }
    public long ListingId { get; set; }
    public long AuthorUserProfileId { get; set; }
    public long ReplyToCommentId { get; set; }
    /// <summary>
    /// String fields start as empty strings, so a new instance carries no null text.
    /// </summary>
    public string CachedAuthorName { get; set; } = "";
    public string CachedAuthorUsername { get; set; } = "";
    public string CachedAuthorAvatarPath { get; set; } = "";
    public bool CachedAuthorIsListingOwner { get; set; }
    public int CachedThumbsUpCount { get; set; }
    public int CachedThumbsDownCount { get; set; }
    public RichText Text { get; set; } = RichText.Empty;
    public DateTime? ErasedAt { get; set; }
    public long? ErasedByUserProfileId { get; set; }
    /// <summary>
    /// Starts as an empty list, so a fresh instance can be enumerated without a null check.
    /// </summary>
    public IEnumerable<CommentMention> Mentions { get; set; }
        = new List<CommentMention>();
    public IEnumerable<CommentVote> Votes { get; set; }
        = new List<CommentVote>();

    #endregion
}
