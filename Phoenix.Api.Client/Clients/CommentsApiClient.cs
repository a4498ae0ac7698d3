/*
 * Manages comments and their votes through BaseClient. Comments live under api/comments and votes
 * under api/comments/votes, and each method returns BaseClient's ErrorOr result.
 */
namespace Phoenix.Api.Client.Clients;

using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.Comment.Request;
using Phoenix.Contracts.Comment.Response;
using Phoenix.Contracts.CommentVote.Request;
using Phoenix.Contracts.CommentVote.Response;
using System.Net.Http;
using System.Threading.Tasks;

public class CommentsApiClient : BaseClient
{
    public CommentsApiClient(
        HttpClient httpClient,
        ILogger<CommentsApiClient> logger,
        ICorrelationIdProvider correlationIdProvider)
        : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<CommentPagedResponse>> GetAllCommentsAsync(int? offset, int? limit)
    {
        // Null paging values are dropped from the query, so with both null the request goes to
        // "api/comments" with no query string.
        return await this.GetAsync<CommentPagedResponse>($"api/comments", new { offset, limit });
    }

    public async Task<ErrorOr<CommentResponse>> GetCommentAsync(long id)
    {
        return await this.GetAsync<CommentResponse>($"api/comments/{id}");
    }

    public async Task<ErrorOr<CommentVoteResponse>> UpdateCommentVoteAsync(long id, UpdateCommentVoteRequest requestDto)
    {
        // The id in the path selects the vote, and the DTO is sent as the JSON PUT body.
        return await this.PutAsync<CommentVoteResponse>($"api/comments/votes/{id}", requestDto);
    }

    public async Task<ErrorOr<CommentResponse>> CreateCommentAsync(CreateCommentRequest requestDto)
    {
        return await this.PostAsync<CommentResponse>($"api/comments", requestDto);
    }
    
    public async Task<ErrorOr<FindCommentResponse>> FindCommentAsync(FindCommentsRequest requestDto)
    {
        // The search is a POST, so the criteria go in a JSON body.
        return await this.PostAsync<FindCommentResponse>($"api/comments/find", requestDto);
    }
    
    public async Task<ErrorOr<CommentVoteResponse>> CreateCommentVoteAsync(CreateCommentVoteRequest requestDto)
    {
        return await this.PostAsync<CommentVoteResponse>($"api/comments/votes", requestDto);
    }

    public async Task<ErrorOr<object>> DeleteCommentAsync(long id)
    {
        return await this.DeleteAsync<object>($"api/comments/{id}");
    }

    public async Task<ErrorOr<object>> DeleteCommentVoteAsync(long id)
    {
        // Deletes the vote, not the comment, through the votes sub-route. An empty success body
        // gives the default ErrorOr<object>.
        return await this.DeleteAsync<object>($"api/comments/votes/{id}");
    }

    public async Task<ErrorOr<object>> PatchCommentAsync(long id, PatchCommentRequest requestDto)
    {
        return await this.PatchAsync<object>($"api/comments/{id}", requestDto);
    }
}
