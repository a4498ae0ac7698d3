/*
 * Creates, finds and deletes chat messages through BaseClient, with one route per method and an
 * ErrorOr result carrying either the response DTO or the mapped errors.
 */
namespace Phoenix.Api.Client.Clients;

using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Chat.Api.Contracts.Requests;
using Phoenix.Chat.Api.Contracts.Responses;
using System.Net.Http;

public class ChatApiClient : BaseClient
{
    public ChatApiClient(HttpClient httpClient, ILogger<ChatApiClient> logger, ICorrelationIdProvider correlationIdProvider)
        : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<GetChatMessageResponse>> CreateChatMessageAsync(CreateChatMessageRequest requestDto)
    {
        return await this.PostAsync<GetChatMessageResponse>($"api/chat-messages", requestDto);
    }

    public async Task<ErrorOr<FindChatMessagesResponse>> FindChatMessagesAsync(FindChatMessagesRequest requestDto)
    {
        // The search uses POST so the criteria travel in a JSON body.
        return await this.PostAsync<FindChatMessagesResponse>($"api/chat-messages/find", requestDto);
    }

    public async Task<ErrorOr<object>> DeleteChatMessageAsync(long id)
    {
        // An empty success body returns the default ErrorOr<object>.
        return await this.DeleteAsync<object>($"api/chat-messages/{id}");
    }
}
