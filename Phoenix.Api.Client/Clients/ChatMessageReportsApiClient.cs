/*
 * Lists, reads, creates, deletes and partially updates chat message reports, sending each call
 * through BaseClient to a route under api/chat-message-reports.
 */
namespace Phoenix.Api.Client.Clients;

using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.ChatMessageReport.Request;
using Phoenix.Contracts.ChatMessageReport.Response;
using System.Net.Http;
using System.Threading.Tasks;

public class ChatMessageReportsApiClient : BaseClient
{
    public ChatMessageReportsApiClient(
        HttpClient httpClient,
        ILogger<ChatMessageReportsApiClient> logger,
        ICorrelationIdProvider correlationIdProvider)
        : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<ChatMessageReportPagedResponse>> GetAllChatMessageReportsAsync(int? offset, int? limit)
    {
        // A null offset or limit is left out of the query: offset null with limit 20 gives
        // "api/chat-message-reports?limit=20", and both null sends the bare path.
        return await this.GetAsync<ChatMessageReportPagedResponse>($"api/chat-message-reports", new { offset, limit });
    }

    public async Task<ErrorOr<ChatMessageReportResponse>> GetChatMessageReportAsync(long id)
    {
        return await this.GetAsync<ChatMessageReportResponse>($"api/chat-message-reports/{id}");
    }

    public async Task<ErrorOr<ChatMessageReportResponse>> CreateChatMessageReportAsync(CreateChatMessageReportRequest requestDto)
    {
        return await this.PostAsync<ChatMessageReportResponse>($"api/chat-message-reports", requestDto);
    }

    public async Task<ErrorOr<object>> DeleteChatMessageReportAsync(long id)
    {
        return await this.DeleteAsync<object>($"api/chat-message-reports/{id}");
    }

    public async Task<ErrorOr<object>> PatchChatMessageReportAsync(long id, PatchChatMessageReportRequest requestDto)
    {
        // The request goes out as a JSON PATCH body with default serializer settings, so null DTO
        // properties are sent as null rather than omitted.
        return await this.PatchAsync<object>($"api/chat-message-reports/{id}", requestDto);
    }
}
