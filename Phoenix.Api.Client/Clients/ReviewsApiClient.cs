/*
 * Typed calls for the review routes under api/reviews: a paged list, one review by id, plus
 * create, update and delete. Each method builds its route and passes it, with a query object or
 * body, to the matching BaseClient helper, returning that helper's ErrorOr result as is.
 */
using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.Review.Request;
using Phoenix.Contracts.Review.Responses;

namespace Phoenix.Api.Client.Clients;

public class ReviewsApiClient : BaseClient
{
    public ReviewsApiClient(HttpClient httpClient, ILogger<ReviewsApiClient> logger, ICorrelationIdProvider correlationIdProvider) : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<ReviewPagedResponse>> GetAllReviewsAsync(int? offset, int? limit)
    {
        var route = $"api/reviews";

        // Offset and limit are nullable and go to GetAsync as one anonymous object, so either may
        // be left out.
        return await GetAsync<ReviewPagedResponse>(route, new { offset, limit });
    }

    public async Task<ErrorOr<ReviewResponse>> GetReviewAsync(long id)
    {
        var route = $"api/reviews/{id}";

        return await GetAsync<ReviewResponse>(route, null);
    }

    public async Task<ErrorOr<ReviewResponse>> UpdateReviewAsync(long id, UpdateReviewRequest requestDto)
    {
        var route = $"api/reviews/{id}";

        // The id goes in the path and the body goes by PUT. The same api/reviews/{id} route serves
        // GET and DELETE, told apart only by the verb.
        return await PutAsync<ReviewResponse>(route, requestDto);
    }

    public async Task<ErrorOr<ReviewResponse>> CreateReviewAsync(CreateReviewRequest requestDto)
    {
        var route = $"api/reviews";

        return await PostAsync<ReviewResponse>(route, requestDto);
    }

    public async Task<ErrorOr<object>> DeleteReviewAsync(long id)
    {
        var route = $"api/reviews/{id}";

        return await DeleteAsync<object>(route);
    }
}
