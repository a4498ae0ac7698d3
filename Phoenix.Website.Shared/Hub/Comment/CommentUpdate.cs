/*
 * Describes a comment's current state as an immutable record: ids, reply target, author details,
 * rich text, vote counts, mentions and timestamps. DeletedAt and ErasedAt are separate nullable
 * fields. Record equality compares every field, and it compares Mentions by reference.
 */
using System;
using System.Collections.Generic;
using Phoenix.Common.Types;

namespace Phoenix.Website.Shared.Hub.Comment;

public record CommentUpdate(
    long Id,
    long ListingId,
    DateTime? DeletedAt,
    long? ReplyToCommentId,
    long AuthorId,
    string AuthorName,
    string AuthorUsername,
    string AuthorAvatarPath,
    bool AuthorIsListingOwner,
    RichText Text,
    int ThumbsUpCount,
    int ThumbsDownCount,
    IEnumerable<CommentMention> Mentions,
    DateTime? ErasedAt,
    long? ErasedByUserProfileId,
    DateTime CreatedAt,
    DateTime ModifiedAt);
