// Stand-in backend: the platform's comments and questions on listings, in memory. A verified bidder or a seller without a
// comment ban may post a comment or a reply (a reply answers a listing's top-level comment) and mention people in it;
// the author may delete it (it stays in the thread as deleted); each person has one vote on a comment, which a vote of
// the other kind changes and the same vote again takes back; reports of a comment are kept for the moderators.
using Phoenix.Base.Shared.Exceptions;
using Phoenix.Common.Results;
using Phoenix.Common.Types;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Comment;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Hub.Comment;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public List<CommentRecord> Comments { get; } = new();
    /// <summary>Each person's vote on a comment, by comment and voter.</summary>
    public Dictionary<(long CommentId, long UserId), Thumb> CommentVotes { get; } = new();
    public List<CommentReportResponseDto> CommentReports { get; } = new();

    public static bool MayComment(UserDto user) => !user.HasBan && !user.HasCommentBan &&
        (user.IsSeller || user.IsEmailAddressVerified && (user.HasValidCard || user.HoldOptional || user.IsVIP));

    /// <summary>A listing's comments, oldest first, each with its replies, as <paramref name="viewerId"/> sees them.</summary>
    public List<CommentDto> CommentsOn(long listingId, long viewerId)
    {
        lock (Sync)
        {
            var comments = Comments.Where(c => c.ListingId == listingId).ToList();
            return comments.Where(c => c.ReplyToCommentId is null).Select(c =>
            {
                var dto = ToDto(c, viewerId);
                dto.Replies = comments.Where(r => r.ReplyToCommentId == c.Id).Select(r => ToDto(r, viewerId)).ToList();
                return dto;
            }).ToList();
        }
    }

    public Result<long> AddComment(UserRecord? author, CreateCommentDto dto, DateTime now)
    {
        if (author is null)
            return new UserNotSignedInException();
        lock (Sync)
        {
            var listing = FindListing(dto.ListingId);
            if (listing is null)
                return new ListingNotFoundException();
            if (!MayComment(author.User))
                return new UnauthorizedException();
            // a reply to a reply joins the thread of the comment it answers
            var replyTo = dto.ReplyToCommentId is { } id ? FindComment(id) : null;
            if (dto.ReplyToCommentId is not null && (replyTo is null || replyTo.ListingId != listing.Id))
                return new EntityNotFoundException();
            var mentions = (dto.MentionUserProfileIds ?? new()).Select(m => FindUser(m.UserProfileId)).OfType<UserRecord>()
                .DistinctBy(u => u.User.Id).Select(u => new CommentMention(u.User.Id, u.User.Username ?? "")).ToList();
            var comment = new CommentRecord
            {
                Id = NextId(), ListingId = listing.Id, ReplyToCommentId = replyTo?.ReplyToCommentId ?? replyTo?.Id,
                AuthorId = author.User.Id, Text = new RichText(dto.Text?.Spans ?? []), Mentions = mentions, CreatedAt = now, ModifiedAt = now,
            };
            Comments.Add(comment);
            listing.Public.Cache.CommentCount++;
            return comment.Id;
        }
    }

    /// <summary>The author deletes a comment: it stays in its thread, marked as deleted, without its text.</summary>
    public Result DeleteComment(UserRecord? user, long commentId, DateTime now)
    {
        if (user is null)
            return new UserNotSignedInException();
        lock (Sync)
        {
            var comment = FindComment(commentId);
            if (comment is null)
                return new EntityNotFoundException();
            if (comment.AuthorId != user.User.Id)
                return new UnauthorizedException();
            if (comment.ErasedAt is null)
            {
                comment.ErasedAt = comment.ModifiedAt = now;
                comment.ErasedByUserProfileId = user.User.Id;
                FindListing(comment.ListingId)!.Public.Cache.CommentCount--;
            }
            return Result.Empty;
        }
    }

    public Result<CommentVoteResponseDto> VoteOnComment(UserRecord? voter, CreateCommentVoteDto dto)
    {
        if (voter is null)
            return new UserNotSignedInException();
        lock (Sync)
        {
            var comment = FindComment(dto.CommentId);
            if (comment is null || comment.ErasedAt is not null)
                return new EntityNotFoundException();
            if (comment.AuthorId == voter.User.Id)
                return new UnauthorizedException();
            var key = (comment.Id, voter.User.Id);
            if (CommentVotes.GetValueOrDefault(key) == dto.Value || dto.Value == Thumb.Undefined)
                CommentVotes.Remove(key);
            else
                CommentVotes[key] = dto.Value;
            var vote = CommentVotes.GetValueOrDefault(key);
            return new CommentVoteResponseDto { IsUserLiked = vote == Thumb.Up, IsUserDisliked = vote == Thumb.Down };
        }
    }

    public Result<CommentReportResponseDto> ReportComment(UserRecord? reporter, CommentReportDto dto, DateTime now)
    {
        if (reporter is null)
            return new UserNotSignedInException();
        lock (Sync)
        {
            if (FindComment(dto.CommentId) is null)
                return new EntityNotFoundException();
            var report = new CommentReportResponseDto
            {
                Id = NextId(), CommentId = dto.CommentId, ReporterUserProfileId = reporter.User.Id, Reason = dto.Reason,
                Explanation = dto.Explanation, CreatedAt = now, ModifiedAt = now,
            };
            CommentReports.Add(report);
            return report;
        }
    }

    /// <summary>People whose username starts with <paramref name="searchTerm"/>, by username.</summary>
    public List<UserMentionSuggestionDto> MentionSuggestions(int limit, string? searchTerm)
    {
        lock (Sync)
            return Users.Select(u => u.User).Where(u => (u.Username ?? "").StartsWith(searchTerm ?? "", StringComparison.OrdinalIgnoreCase))
                .OrderBy(u => u.Username, StringComparer.OrdinalIgnoreCase).Take(limit)
                .Select(u => new UserMentionSuggestionDto { Username = u.Username ?? "", UserProfileId = u.Id }).ToList();
    }

    /// <summary>What the viewers of a comment's listing are told after it changes.</summary>
    public CommentUpdate CommentUpdate(long commentId)
    {
        lock (Sync)
        {
            var c = FindComment(commentId)!;
            var author = FindUser(c.AuthorId)!.User;
            return new CommentUpdate(c.Id, c.ListingId, null, c.ReplyToCommentId, author.Id, $"{author.GivenNames} {author.LastName}".Trim(),
                author.Username ?? "", author.ProfilePhoto ?? "", FindListing(c.ListingId)?.OwnerUserProfileId == author.Id,
                c.ErasedAt is null ? c.Text : new RichText(), CountVotes(c.Id, Thumb.Up), CountVotes(c.Id, Thumb.Down), c.Mentions,
                c.ErasedAt, c.ErasedByUserProfileId, c.CreatedAt, c.ModifiedAt);
        }
    }

    public CommentRecord? FindComment(long id) => Comments.FirstOrDefault(c => c.Id == id);

    private int CountVotes(long commentId, Thumb value) => CommentVotes.Count(v => v.Key.CommentId == commentId && v.Value == value);

    private CommentDto ToDto(CommentRecord c, long viewerId)
    {
        var update = CommentUpdate(c.Id);
        var vote = CommentVotes.GetValueOrDefault((c.Id, viewerId));
        return new CommentDto
        {
            CommentId = c.Id, IsReply = c.ReplyToCommentId is not null, IsUserCommentAuthor = c.AuthorId == viewerId,
            AuthorUserProfileId = c.AuthorId, Text = update.Text, CachedAuthorUsername = update.AuthorUsername,
            CachedAuthorAvatarPath = update.AuthorAvatarPath, CachedAuthorIsListingOwner = update.AuthorIsListingOwner,
            IsUserLiked = vote == Thumb.Up, IsUserDisliked = vote == Thumb.Down, CachedThumbsUpCount = update.ThumbsUpCount,
            CachedThumbsDownCount = update.ThumbsDownCount, CreatedAt = c.CreatedAt, ModifiedAt = c.ModifiedAt, ErasedAt = c.ErasedAt,
            Mentions = c.Mentions.Select(m => new CommentMentionDto { UserProfileId = m.UserProfileId, CachedUsername = m.Username }).ToList(),
        };
    }

    private void SeedComments(List<SeedComment> seed, DateTime now)
    {
        foreach (var entry in seed)
        {
            var author = FindUser(entry.AuthorId)!;
            var mentions = entry.Text.Spans.Where(s => s.Type == RichTextSpanType.Mention)
                .Select(s => new UserMentionSuggestionDto { UserProfileId = long.Parse(s.AssociatedData) }).ToList();
            AddComment(author, new CreateCommentDto
            {
                ListingId = entry.ListingId, Text = entry.Text, MentionUserProfileIds = mentions,
                ReplyToCommentId = entry.ReplyTo is { } index ? Comments[index].Id : null,
            }, now.AddHours(entry.Hours));
        }
    }

    /// <summary>A seeded comment (times in hours from the start; ReplyTo is the index of the seeded comment it answers).</summary>
    public class SeedComment
    {
        public long ListingId { get; set; }
        public long AuthorId { get; set; }
        public int? ReplyTo { get; set; }
        public double Hours { get; set; }
        public RichText Text { get; set; } = new();
    }
}

/// <summary>A comment or a reply on a listing, as the backend keeps it.</summary>
public class CommentRecord
{
    public long Id { get; set; }
    public long ListingId { get; set; }
    /// <summary>The top-level comment this one answers; null for a top-level comment.</summary>
    public long? ReplyToCommentId { get; set; }
    public long AuthorId { get; set; }
    public RichText Text { get; set; } = new();
    public List<CommentMention> Mentions { get; set; } = new();
    public DateTime CreatedAt { get; set; }
    public DateTime ModifiedAt { get; set; }
    public DateTime? ErasedAt { get; set; }
    public long? ErasedByUserProfileId { get; set; }
}
