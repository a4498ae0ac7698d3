/*
 * Typed client for the activity endpoints. Each method sends its request object to a fixed
 * relative path through BaseClient.PostAsync and returns the ErrorOr result unchanged. Creating an
 * entry yields an untyped object, while searching yields a typed page of entries.
 */
using System.Net.Http;
using System.Threading.Tasks;
using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Activity.Api.Contracts.Requests;
using Phoenix.Activity.Api.Contracts.Responses;
using Phoenix.Api.Client.Clients.Abstractions;

namespace Phoenix.Api.Client.Clients;

public class ActivityApiClient(HttpClient httpClient, ILogger<ActivityApiClient> logger, ICorrelationIdProvider correlationIdProvider) : BaseClient(httpClient, logger, correlationIdProvider)
{
    public async Task<ErrorOr<object>> CreateActivityEntryAsync(CreateActivityEntryRequest requestDto)
    {
        var response = await PostAsync<object>("api/activity-entries", requestDto);
        return response;
    }
    
    /// <summary>
    /// The search also uses POST, so the filters, sorting and paging travel in the request body
    /// rather than in the URL.
    /// </summary>
    public async Task<ErrorOr<FindActivityEntriesResponse>> FindActivityEntriesAsync(FindActivityEntriesRequest requestDto)
    {
        var response = await PostAsync<FindActivityEntriesResponse>("api/activity-entries/find", requestDto);
        return response;
    }
}
