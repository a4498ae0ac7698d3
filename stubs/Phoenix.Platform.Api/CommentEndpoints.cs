// Stand-in for the platform's comment service (api/comments with their votes, api/comment-report)
// and its chat service (api/chat-messages, api/chat-message-reports).
using Phoenix.Base.Contracts.Enums;
using Phoenix.Base.Contracts.Responses;
using Phoenix.Chat.Api.Contracts.Models;
using Phoenix.Chat.Api.Contracts.Requests;
using Phoenix.Chat.Api.Contracts.Responses;
using Phoenix.Contracts.ChatMessageReport.Request;
using Phoenix.Contracts.ChatMessageReport.Response;
using Phoenix.Contracts.Comment.Models;
using Phoenix.Contracts.Comment.Request;
using Phoenix.Contracts.Comment.Response;
using Phoenix.Contracts.CommentMention.Response;
using Phoenix.Contracts.CommentReport.Request;
using Phoenix.Contracts.CommentReport.Responses;
using Phoenix.Contracts.CommentVote.Request;
using Phoenix.Contracts.CommentVote.Response;

namespace Phoenix.Platform.Api;

public static class CommentEndpoints
{
    public static void MapCommentEndpoints(this WebApplication app)
    {
        var comments = app.MapGroup("api/comments");
        comments.MapGet("", (int? offset, int? limit, Store s) => Store.Page<CommentPagedResponse, CommentResponse>(s.Comments.Values.Select(ToResponse), offset, limit));
        comments.MapGet("{id:long}", (long id, Store s) => s.Comments.TryGetValue(id, out var c) ? Results.Ok(ToResponse(c)) : Store.NotFound("Comment", id));
        comments.MapPost("", (CreateCommentRequest r, Store s) =>
        {
            var now = DateTime.UtcNow;
            return ToResponse(s.Comments.Add(id => new Comment
            {
                Id = id, CreatedAt = now, ModifiedAt = now, ListingId = r.ListingId, AuthorUserProfileId = r.AuthorUserProfileId,
                ReplyToCommentId = r.ReplyToCommentId ?? 0, CachedAuthorName = r.CachedAuthorName ?? "", CachedAuthorUsername = r.CachedAuthorUsername ?? "",
                CachedAuthorAvatarPath = r.CachedAuthorAvatarPath ?? "", CachedAuthorIsListingOwner = r.CachedAuthorIsListingOwner, Text = r.Text,
                Mentions = (r.Mentions ?? []).Select(m => new CommentMention { Id = s.NewChildId(), UserProfileId = m.UserProfileId, CachedUsername = m.CachedUsername }).ToList(),
                Votes = new List<CommentVote>(),
            }));
        });
        comments.MapPost("find", (FindCommentsRequest r, Store s) => Store.Find<FindCommentResponse, Comment>(s.Comments.Values, r));
        comments.MapPatch("{id:long}", (long id, PatchCommentRequest r, Store s) =>
        {
            if (!s.Comments.TryGetValue(id, out var comment))
                return Store.NotFound("Comment", id);
            Store.Mapper.ApplyChanges(comment, r);
            comment.ModifiedAt = DateTime.UtcNow;
            if (r.ErasedByUserProfileId is not null)
                comment.ErasedAt = comment.ModifiedAt;
            return Results.NoContent();
        });
        comments.MapDelete("{id:long}", (long id, Store s) => s.Comments.Remove(id) ? Results.NoContent() : Store.NotFound("Comment", id));

        comments.MapPost("votes", (CreateCommentVoteRequest r, Store s) =>
        {
            if (!s.Comments.TryGetValue(r.CommentId, out var comment))
                return Store.NotFound("Comment", r.CommentId);
            var vote = new CommentVote { Id = s.NewChildId(), VoterUserProfileId = r.VoterUserProfileId, CommentId = r.CommentId, Value = r.Value.ToString(), Time = DateTime.UtcNow };
            ((List<CommentVote>)comment.Votes).Add(vote);
            Recount(comment);
            return Results.Ok(ToResponse(vote));
        });
        comments.MapPut("votes/{id:long}", (long id, UpdateCommentVoteRequest r, Store s) =>
        {
            if (FindVote(s, id) is not var (comment, vote))
                return Store.NotFound("Vote", id);
            vote.Value = r.Value.ToString();
            vote.Time = DateTime.UtcNow;
            Recount(comment);
            return Results.Ok(ToResponse(vote));
        });
        comments.MapDelete("votes/{id:long}", (long id, Store s) =>
        {
            if (FindVote(s, id) is not var (comment, vote))
                return Store.NotFound("Vote", id);
            ((List<CommentVote>)comment.Votes).Remove(vote);
            Recount(comment);
            return Results.NoContent();
        });

        MapReports<CommentReportResponse, CreateCommentReportRequest, PatchCommentReportRequest, CommentReportsPagedResponse>(
            app, "api/comment-report", "Comment report", s => s.CommentReports,
            (id, r, now) => new(id, r.CommentId, r.ReporterUserProfileId, r.Reason, r.Explanation, now, now, null));
        MapReports<ChatMessageReportResponse, CreateChatMessageReportRequest, PatchChatMessageReportRequest, ChatMessageReportPagedResponse>(
            app, "api/chat-message-reports", "Chat message report", s => s.ChatMessageReports,
            (id, r, now) => new(id, r.ChatMessageId, r.ReporterUserProfileId, r.Reason, r.Explanation, now, now, null));

        var chat = app.MapGroup("api/chat-messages");
        chat.MapPost("", (CreateChatMessageRequest r, Store s) => new GetChatMessageResponse
        {
            Item = s.ChatMessages.Add(id =>
            {
                var message = Store.Changed(new ChatMessage(), r.ChatMessage);
                message.Id = id;
                message.CreatedAt = message.ModifiedAt = DateTime.UtcNow;
                return message;
            })
        });
        chat.MapPost("find", (FindChatMessagesRequest r, Store s) => Store.Find<FindChatMessagesResponse, ChatMessage>(s.ChatMessages.Values, r));
        chat.MapDelete("{id:long}", (long id, Store s) => s.ChatMessages.Remove(id) ? Results.NoContent() : Store.NotFound("Chat message", id));
    }

    /// <summary>Reports (of comments, of chat messages): list in pages, get, create, delete, patch.</summary>
    private static void MapReports<TReport, TCreate, TPatch, TPage>(WebApplication app, string route, string name,
        Func<Store, Table<TReport>> table, Func<long, TCreate, DateTime, TReport> create) where TPage : PagedResponse<TReport>, new()
    {
        var reports = app.MapGroup(route);
        reports.MapGet("", (int? offset, int? limit, Store s) => Store.Page<TPage, TReport>(table(s).Values, offset, limit));
        reports.MapGet("{id:long}", (long id, Store s) => table(s).TryGetValue(id, out var report) ? Results.Ok(report) : Store.NotFound(name, id));
        reports.MapPost("", (TCreate r, Store s) => table(s).Add(id => create(id, r, DateTime.UtcNow)));
        reports.MapDelete("{id:long}", (long id, Store s) => table(s).Remove(id) ? Results.NoContent() : Store.NotFound(name, id));
        reports.MapPatch("{id:long}", (long id, TPatch r, Store s) =>
        {
            if (!table(s).TryGetValue(id, out var report))
                return Store.NotFound(name, id);
            Store.Mapper.ApplyChanges(report!, r);
            Store.Mapper.ApplyChanges(report!, new { ModifiedAt = DateTime.UtcNow });
            return Results.NoContent();
        });
    }

    private static (Comment, CommentVote)? FindVote(Store s, long id) => s.Comments.Values
        .SelectMany(c => c.Votes.Select(v => (c, v))).Where(x => x.v.Id == id).Select(x => ((Comment, CommentVote)?)x).FirstOrDefault();

    private static void Recount(Comment comment)
    {
        comment.CachedThumbsUpCount = comment.Votes.Count(v => v.Value == nameof(Thumb.Up));
        comment.CachedThumbsDownCount = comment.Votes.Count(v => v.Value == nameof(Thumb.Down));
    }

    private static CommentVoteResponse ToResponse(CommentVote v) => new(v.Id, v.VoterUserProfileId, v.CommentId, Enum.Parse<Thumb>(v.Value), v.Time);

    private static CommentResponse ToResponse(Comment c) => new(c.Id, c.ListingId, c.AuthorUserProfileId, c.ReplyToCommentId == 0 ? null : c.ReplyToCommentId,
        c.CachedAuthorName, c.CachedAuthorUsername, c.CachedAuthorAvatarPath, c.CachedAuthorIsListingOwner, c.Text, c.CachedThumbsUpCount,
        c.CachedThumbsDownCount, c.CreatedAt, c.ModifiedAt, c.DeletedAt, c.Votes.Select(ToResponse).ToList(),
        c.Mentions.Select(m => new CommentMentionResponse(m.Id, m.UserProfileId, m.CachedUsername)).ToList(), c.ErasedAt, c.ErasedByUserProfileId);
}
