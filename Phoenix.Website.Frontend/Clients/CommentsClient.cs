/*
 * Handles listing comments through api/v1/Comments. A GET loads all comments for a listing id, and
 * adding, deleting, voting and reporting are POSTs of their DTOs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Comment;

namespace Phoenix.Website.Frontend.Clients;

public class CommentsClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Comments")
{
    public Task<Result<List<CommentDto>>> GetAllListingCommentsAsync(long listingId) => GetAsync<List<CommentDto>>("GetAllListingComments", new { listingId = listingId });

    public Task<Result> AddCommentAsync(CreateCommentDto request) => PostAsync("AddComment", request);

    public Task<Result> DeleteCommentAsync(DeleteCommentDto deleteCommentDto) => PostAsync("DeleteComment", deleteCommentDto);

    /// <summary>
    /// Voting and reporting return a response DTO, unlike adding and deleting, which return only
    /// success or failure.
    /// </summary>
    public Task<Result<CommentVoteResponseDto>> UpdateLikesDislikesAsync(CreateCommentVoteDto dto) => PostAsync<CommentVoteResponseDto>("UpdateLikesDislikes", dto);
    
    public Task<Result<CommentReportResponseDto>> ReportCommentAsync(CommentReportDto dto) => PostAsync<CommentReportResponseDto>("ReportComment", dto);
}
