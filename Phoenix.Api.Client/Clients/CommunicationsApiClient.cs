/*
 * Sends emails and SMS and looks up the last verification code sent, with each call made as a JSON
 * POST through BaseClient.
 */
namespace Phoenix.Api.Client.Clients;

using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.Communication.Request;
using Phoenix.Contracts.Communication.Response;
using System.Net.Http;

public class CommunicationsApiClient : BaseClient
{
    public CommunicationsApiClient(HttpClient httpClient, ILogger<CommunicationsApiClient> logger, ICorrelationIdProvider correlationIdProvider)
        : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<GetLastSendVerificationCodeResponse>> GetLastSendVerificationCodeAsync(GetLastSendVerificationCodeRequest requestDto)
    {
        // The lookup is a POST, so the request DTO travels in the body rather than the query.
        return await this.PostAsync<GetLastSendVerificationCodeResponse>($"api/communication/code", requestDto);
    }

    public async Task<ErrorOr<object>> SendEmailsAsync(SendEmailsRequest requestDto)
    {
        // The batch of emails goes in one request. An empty success body returns the default
        // ErrorOr<object>.
        return await this.PostAsync<object>($"api/communication/email/batch", requestDto);
    }

    public async Task<ErrorOr<object>> SendSmsAsync(SendSmsRequest requestDto)
    {
        return await this.PostAsync<object>($"api/communication/sms", requestDto);
    }
}
