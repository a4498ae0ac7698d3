/*
 * Keeps an in-memory list of top-level comments, each with its own replies, for one listing, and
 * keeps it current in two ways. LoadListingCommentsAsync replaces the whole list from the API, and
 * hub pushes named "OnCommentReceived" are merged into it one at a time. Both paths raise
 * OnCommentsChange so views can redraw. The listing id recorded by the last load decides which
 * pushes are applied. The add, delete, vote and report methods only forward to the client and
 * never edit the local list themselves.
 */
using Microsoft.Extensions.Logging;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Shared.Dtos.Comment;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Services;
using Phoenix.Website.Shared.Hub;
using Phoenix.Website.Shared.Hub.Comment;

namespace Phoenix.Website.Frontend.Services;

public class CommentService : ICommentService
{
    private readonly ILogger<CommentService> _logger;
    private readonly CommentsClient _commentsClient;
    private readonly UserService _userService;

    /// <summary>
    /// Set at the start of each load, before the fetch, so even a failed load changes which
    /// listing's pushes are accepted. It holds 0 until the first load.
    /// </summary>
    private long _listingId;

    private protected IConnectionService ConnectionService { get; }

    public event CommentServiceDelegate? OnCommentsChange;
    public List<CommentDto> Comments => _comments;
    private List<CommentDto> _comments = new();

    public CommentService(
        UserService userService,
        ILogger<CommentService> logger,
        CommentsClient commentsClient,
        IConnectionService connectionService)
    {
        _logger = logger;
        _commentsClient = commentsClient;
        _userService = userService;
        ConnectionService = connectionService;

        // Registered in the constructor, so pushes can arrive before any load. Until then
        // _listingId is 0, and only updates whose ListingId is 0 pass the check in
        // OnCommentReceived.
        ConnectionService.On<CommentUpdate>("OnCommentReceived", OnCommentReceived);
    }

    public async Task<Result> LoadListingCommentsAsync(long listingId)
    {
        _listingId = listingId;
        var comments = await _commentsClient.GetAllListingCommentsAsync(listingId);
        // On failure the exception is returned as the Result, the current list is kept and no
        // change event is raised.
        if (comments.Exception is not null)
        {
            _logger.LogError("Failed to load comments due to exception:\n{Exception}", comments.Exception);
            return comments.Exception;
        }

        // A null value is logged but still reported as success, and the previous list stays in
        // place.
        if (comments.Value is null)
        {
            _logger.LogError("Comments were null");
            return Result.Empty;
        }

        // The reference is swapped rather than the old list being edited. Comments returns the
        // list itself, so a caller still holding the old reference keeps seeing old data.
        _comments = comments.Value;
        OnCommentsChange?.Invoke();

        return Result.Empty;
    }

    public async Task<Result> AddAsync(CreateCommentDto createCommentDto)
    {
        var result = await _commentsClient.AddCommentAsync(createCommentDto);
        if (result.Exception is not null)
        {
            _logger.LogError("Failed to add comments due to exception:\n{Exception}", result.Exception);
            return result.Exception;
        }

        return Result.Empty;
    }

    public async Task<bool> DeleteAsync(DeleteCommentDto deleteCommentDto)
    {
        var result = await _commentsClient.DeleteCommentAsync(deleteCommentDto);
        if (result.Exception is not null)
        {
            _logger.LogError("Failed to delete comment due to exception:\n{Exception}", result.Exception);
            return false;
        }

        return true;
    }

    public async Task<Result<CommentVoteResponseDto>> UpdateLikesAndDislikes(CreateCommentVoteDto voteDto)
    {
        var result = await _commentsClient.UpdateLikesDislikesAsync(voteDto);
        // Any client failure is replaced by a new InternalApiException, which drops the original
        // exception. Unlike AddAsync, nothing is logged.
        if (result.Exception is not null) return new InternalApiException();

        return result;
    }

    /// <summary>
    /// Merges a single pushed comment into the local tree by id, then always raises
    /// OnCommentsChange, even when nothing matched.
    /// </summary>
    private void OnCommentReceived(CommentUpdate comment)
    {
        _logger.LogInformation("Received comment update for Comment #{CommentId}.", comment.Id);

        // Pushes for any listing other than the last loaded one are dropped.
        if (comment.ListingId != _listingId)
        {
            _logger.LogWarning("Received comment for Listing #{CommentListingId}, but currently on Listing #{CurrentListingId}", comment.ListingId, _listingId);
            return;
        }

        var newComment = CreateCommentDtoFromUpdate(comment);

        // A ReplyToCommentId above 0 marks a reply. Replies are searched only one level deep,
        // inside the Replies of top-level comments.
        if (comment.ReplyToCommentId > 0)
        {
            // The match here is an existing reply that has the same id as the update, found under
            // any top-level comment. It is updated in place.
            var parentComment = _comments
                .Where(x => x.Replies.Any(y => y.CommentId == comment.Id))
                .SelectMany(x => x.Replies)
                .FirstOrDefault(x => x.CommentId == comment.Id);

            if (parentComment is null)
            {
                // A reply not seen before is attached to the top-level comment whose id equals
                // ReplyToCommentId. If no top-level comment has that id, the update is discarded.
                var existingComment = _comments.FirstOrDefault(x => x.CommentId == comment.ReplyToCommentId);
                existingComment?.Replies.Add(newComment);
            }
            else
            {
                UpdateCommentDto(parentComment, comment);
            }
        }
        else
        {
            // A top-level update edits the comment in place when its id exists. Otherwise it is
            // appended at the end, so new pushes appear last whatever their CreatedAt.
            var existingComment = _comments.FirstOrDefault(x => x.CommentId == comment.Id);
            if (existingComment is null)
            {
                _comments.Add(newComment);
            }
            else
            {
                UpdateCommentDto(existingComment, comment);
            }
        }

        OnCommentsChange?.Invoke();
    }

    /// <summary>
    /// Builds a blank DTO and fills it through the same copy used for updates, so new and updated
    /// comments get identical fields.
    /// </summary>
    private CommentDto CreateCommentDtoFromUpdate(CommentUpdate comment)
    {
        var commentDto = new CommentDto();
        UpdateCommentDto(commentDto, comment);
        return commentDto;
    }

    /// <summary>
    /// Overwrites every scalar field from the update. Replies is left untouched, so an edited
    /// comment keeps its thread.
    /// </summary>
    private void UpdateCommentDto(CommentDto existingComment, CommentUpdate commentUpdate)
    {
        existingComment.CommentId = commentUpdate.Id;
        existingComment.AuthorUserProfileId = commentUpdate.AuthorId;
        existingComment.CachedAuthorUsername = commentUpdate.AuthorUsername;
        existingComment.CachedAuthorAvatarPath = commentUpdate.AuthorAvatarPath;
        existingComment.CachedAuthorIsListingOwner = commentUpdate.AuthorIsListingOwner;
        // Worked out at the moment the push arrives, by comparing usernames with the current user.
        // A signed-out user gives false.
        existingComment.IsUserCommentAuthor = _userService.User is not null && _userService.User.Username == commentUpdate.AuthorUsername;
        existingComment.Text = commentUpdate.Text;

        // A null Mentions on the update becomes an empty list, so Mentions is never null after
        // this.
        existingComment.Mentions = commentUpdate.Mentions?.Select(x => new CommentMentionDto
        {
            CachedUsername = x.Username,
            UserProfileId = x.UserProfileId
        })
            .ToList() ?? new List<CommentMentionDto>();

        existingComment.CachedThumbsUpCount = commentUpdate.ThumbsUpCount;
        existingComment.CachedThumbsDownCount = commentUpdate.ThumbsDownCount;

        existingComment.CreatedAt = commentUpdate.CreatedAt;
        existingComment.ModifiedAt = commentUpdate.ModifiedAt;
        existingComment.DeletedAt = commentUpdate.DeletedAt;
        existingComment.ErasedAt = commentUpdate.ErasedAt;
    }

    public async Task<Result<CommentReportResponseDto>> ReportCommentAsync(CommentReportDto commentReportDto)
    {
        var result = await _commentsClient.ReportCommentAsync(commentReportDto);
        if (result.Exception is not null) return new InternalApiException();

        return result;
    }

    public int GetCommentCount()
    {
        // Counts top-level comments plus their direct replies. For example, 3 comments with 2, 0
        // and 1 replies give 3 + 3 = 6.
        return _comments.Count + _comments.SelectMany(c => c.Replies).Count();
    }
}
