/*
 * Maps each bid-action and bid operation to one route and returns BaseClient's ErrorOr result
 * unchanged, so transport, access and ProblemDetails failures show up as Error lists.
 */
namespace Phoenix.Api.Client.Clients;

using ErrorOr;
using Microsoft.Extensions.Logging;
using Phoenix.Api.Client.Clients.Abstractions;
using Phoenix.Contracts.Bid.Requests;
using Phoenix.Contracts.Bid.Responses;
using Phoenix.Contracts.BidAction.Requests;
using Phoenix.Contracts.BidAction.Responses;
using System.Net.Http;

public class BidActionsApiClient : BaseClient
{
    public BidActionsApiClient(HttpClient httpClient, ILogger<BidActionsApiClient> logger, ICorrelationIdProvider correlationIdProvider)
        : base(httpClient, logger, correlationIdProvider)
    {
    }

    public async Task<ErrorOr<GetAllBidActionsResponse>> GetAllBidActionsAsync(long listingId)
    {
        // The anonymous object becomes the query, so listingId 7 gives
        // "api/bid-action?ListingId=7".
        return await GetAsync<GetAllBidActionsResponse>($"api/bid-action", new { ListingId = listingId });
    }

    public async Task<ErrorOr<BidActionResponse>> GetBidActionAsync(long id)
    {
        return await GetAsync<BidActionResponse>($"api/bid-action/{id}");
    }

    public async Task<ErrorOr<GetAllBidActionsResponse>> GetAllBidActionsIgnoreQueryFiltersAsync(long listingId)
    {
        // Same ListingId query as GetAllBidActionsAsync, sent to the including-deleted route.
        return await GetAsync<GetAllBidActionsResponse>($"api/bid-action/including-deleted", new { ListingId = listingId });
    }

    public async Task<ErrorOr<ListingIdsByBidActionResponse>> GetListingIdsAsync(long userProfileId)
    {
        // The user profile id goes in the path rather than the query.
        return await GetAsync<ListingIdsByBidActionResponse>($"api/bid-action/listings/{userProfileId}");
    }

    public async Task<ErrorOr<GetAllBidsResponse>> GetAllBidsAsync(GetAllBidsRequest requestDto)
    {
        // Bids are listed with POST so the filter travels as a JSON body instead of a query
        // string.
        return await this.PostAsync<GetAllBidsResponse>($"api/bids", requestDto);
    }

    public async Task<ErrorOr<GetAllBidsResponse>> GetAllBidsIgnoreQueryFiltersAsync(GetAllBidsRequest requestDto)
    {
        return await this.PostAsync<GetAllBidsResponse>($"api/bids/including-deleted", requestDto);
    }

    public async Task<ErrorOr<CreateBidActionResponse>> CreateBidActionAsync(CreateBidActionRequest requestDto)
    {
        return await this.PostAsync<CreateBidActionResponse>($"api/bid-action", requestDto);
    }

    public async Task<ErrorOr<FindBidActionsResponse>> FindBidActionsAsync(FindBidActionsRequest requestDto)
    {
        return await this.PostAsync<FindBidActionsResponse>($"api/bid-action/find", requestDto);
    }

    public async Task<ErrorOr<object>> DeleteBidActionAsync(long id)
    {
        // An empty success body returns the default ErrorOr<object> without deserializing.
        return await this.DeleteAsync<object>($"api/bid-action/{id}");
    }
}
