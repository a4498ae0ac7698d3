// Stand-in backend: the Comments calls of the site. A new, deleted or voted comment reaches the viewers of its listing's
// room (OnCommentReceived), the author's own page included: that is how the site shows it.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Hubs;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos.Comment;

namespace Phoenix.Website.Backend.Controllers;

public class CommentsController(BackendStore store, IHubContext<WebsiteHub> hub) : ApiController(store)
{
    [HttpGet]
    public Result<List<CommentDto>> GetAllListingComments(long listingId) => Store.CommentsOn(listingId, CurrentUser?.User.Id ?? 0);

    [HttpPost]
    public async Task<Result> AddComment([FromBody] CreateCommentDto dto)
    {
        var result = Store.AddComment(CurrentUser, dto, DateTime.UtcNow);
        if (result.Exception is not null)
            return result.Exception;
        await PushAsync(result.Value);
        return Result.Empty;
    }

    [HttpPost]
    public async Task<Result> DeleteComment([FromBody] DeleteCommentDto dto)
    {
        var result = Store.DeleteComment(CurrentUser, dto.CommentId, DateTime.UtcNow);
        if (result.Exception is null)
            await PushAsync(dto.CommentId);
        return result;
    }

    [HttpPost]
    public async Task<Result<CommentVoteResponseDto>> UpdateLikesDislikes([FromBody] CreateCommentVoteDto dto)
    {
        var result = Store.VoteOnComment(CurrentUser, dto);
        if (result.Exception is null)
            await PushAsync(dto.CommentId);
        return result;
    }

    [HttpPost]
    public Result<CommentReportResponseDto> ReportComment([FromBody] CommentReportDto dto) =>
        Store.ReportComment(CurrentUser, dto, DateTime.UtcNow);

    private Task PushAsync(long commentId)
    {
        var update = Store.CommentUpdate(commentId);
        return hub.Clients.Group(WebsiteHub.ListingRoom(update.ListingId)).SendAsync("OnCommentReceived", update);
    }
}
