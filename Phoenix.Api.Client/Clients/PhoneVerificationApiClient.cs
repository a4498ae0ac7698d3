/*
 * Two POST calls under api/phone-verification, one to the code route and one to the verify route.
 * Each sends its request object as the body through BaseClient.PostAsync. Both return
 * ErrorOr<object>, so callers only see success or an error.
 */
using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.PhoneVerification.Requests;

namespace Phoenix.Api.Client.Clients;

public class PhoneVerificationApiClient : BaseClient
{
    public PhoneVerificationApiClient(HttpClient httpClient, ILogger<PhoneVerificationApiClient> logger, ICorrelationIdProvider correlationIdProvider) : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<object>> GetPhoneVerificationCodeAsync(SendVerificationCodeRequest requestDto)
    {
        var route = $"api/phone-verification/code";

        return await PostAsync<object>(route, requestDto);
    }

    public async Task<ErrorOr<object>> VerifyPhoneNumberAsync(SendVerifyRequest requestDto)
    {
         var route = $"api/phone-verification/verify";

        return await PostAsync<object>(route, requestDto);
    }
}
