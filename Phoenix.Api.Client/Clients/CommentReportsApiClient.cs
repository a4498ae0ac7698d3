/*
 * Lists, reads, creates, deletes and partially updates comment reports through BaseClient, with
 * every route under api/comment-report.
 */
namespace Phoenix.Api.Client.Clients;

using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.CommentReport.Request;
using Phoenix.Contracts.CommentReport.Responses;
using System.Net.Http;
using System.Threading.Tasks;

public class CommentReportsApiClient : BaseClient
{
    public CommentReportsApiClient(
        HttpClient httpClient,
        ILogger<CommentReportsApiClient> logger,
        ICorrelationIdProvider correlationIdProvider)
        : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<CommentReportsPagedResponse>> GetAllCommentReportsAsync(int? offset, int? limit)
    {
        // Paging works as in the chat report client: a null offset or limit is dropped, so offset
        // 0 with limit 10 gives "?offset=0&limit=10".
        return await this.GetAsync<CommentReportsPagedResponse>($"api/comment-report", new { offset, limit });
    }

    public async Task<ErrorOr<CommentReportResponse>> GetCommentReportAsync(long id)
    {
        return await this.GetAsync<CommentReportResponse>($"api/comment-report/{id}");
    }

    public async Task<ErrorOr<CommentReportResponse>> CreateCommentReportAsync(CreateCommentReportRequest requestDto)
    {
        return await this.PostAsync<CommentReportResponse>($"api/comment-report", requestDto);
    }

    public async Task<ErrorOr<object>> DeleteCommentReportAsync(long id)
    {
        return await this.DeleteAsync<object>($"api/comment-report/{id}");
    }

    public async Task<ErrorOr<object>> PatchCommentReportAsync(long id, PatchCommentReportRequest requestDto)
    {
        // Null properties in the DTO are sent as JSON nulls, since BaseClient serializes request
        // bodies with default settings.
        return await this.PatchAsync<object>($"api/comment-report/{id}", requestDto);
    }
}
