/*
 * Calls vehicle-history endpoints keyed by listing id: a risk pre-check and report generation,
 * with the region picked by the last path segment.
 */
namespace Phoenix.Api.Client.Clients;

using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.Carfax.Request;
using Phoenix.Contracts.Carfax.Response;
using System.Net.Http;

public class CarfaxApiClient : BaseClient
{
    public CarfaxApiClient(HttpClient httpClient, ILogger<CarfaxApiClient> logger, ICorrelationIdProvider correlationIdProvider)
        : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<PreCheckRiskResponse>> PreCheckRiskAsync(long listingId)
    {
        // The pre-check route is fixed to the eu segment, so there is no US pre-check here.
        return await GetAsync<PreCheckRiskResponse>($"api/carfax/pre-check/{listingId}/eu");
    }

    public async Task<ErrorOr<GenerateReportResponse>> GenerateEuReportAsync(long listingId, GenerateReportRequest requestDto)
    {
        // Posts the request DTO as JSON to the eu route; GenerateUsReportAsync differs only in the
        // trailing segment.
        return await PostAsync<GenerateReportResponse>($"api/carfax/generate-report/{listingId}/eu", requestDto);
    }

    public async Task<ErrorOr<GenerateReportResponse>> GenerateUsReportAsync(long listingId, GenerateReportRequest requestDto)
    {
        return await PostAsync<GenerateReportResponse>($"api/carfax/generate-report/{listingId}/us", requestDto);
    }
}
