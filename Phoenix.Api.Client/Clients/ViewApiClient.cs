using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.View.Request;
using Phoenix.Contracts.View.Response;

namespace Phoenix.Api.Client.Clients;

/// <summary>
/// Represents a client for interacting with listing view count through the API.
/// </summary>
public class ViewApiClient : BaseClient
{
    /// <summary>
    /// Initializes a new instance of the ViewApiClient class with the specified HTTP client, logger, and correlation ID provider.
    /// </summary>
    /// <param name="httpClient">The HTTP client used to make HTTP requests.</param>
    /// <param name="logger">The logger used to log information and errors.</param>
    /// <param name="correlationIdProvider">The provider responsible for generating correlation IDs for tracing requests.</param>
    public ViewApiClient(HttpClient httpClient, ILogger<ViewApiClient> logger, ICorrelationIdProvider correlationIdProvider) : base(httpClient, logger, correlationIdProvider)
    {
    }

    /// <summary>
    /// Asynchronously retrieves the view count for a listing based on its ID.
    /// </summary>
    /// <param name="listingId">The ID of the listing for which to retrieve the view count.</param>
    /// <returns>An <see cref="ErrorOr"/> task representing the asynchronous operation, containing a <see cref="ListingViewCountResponse"/> with the view count if successful, or an error message if unsuccessful.</returns>
    public async Task<ErrorOr<ListingViewCountResponse>> GetCountByListingIdAsync(long listingId)
    {
        // Construct the route for the request with the provided listing ID
        var route = $"api/view/listing/{listingId}/count";

        // Make the GET request to the constructed route and return the result
        return await GetAsync<ListingViewCountResponse>(route, null);
    }

    /// <summary>
    /// Asynchronously creates views for listings.
    /// </summary>
    /// <param name="requestDto">The request DTO containing information about the listings for which views are to be created.</param>
    /// <returns>An <see cref="ErrorOr"/> task representing the asynchronous operation, where the result indicates success or failure.</returns>
    public async Task<ErrorOr<object>> CreateListingViewsAsync(CreateListingViewsRequest requestDto)
    {
        // Construct the route for the POST request
        var route = $"api/view/listing";

        // Make a POST request using the provided request DTO
        return await PostAsync<object>(route, requestDto);
    }
}
