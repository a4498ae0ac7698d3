/*
 * Calls the api/v1/Bid actions. The bids for a listing are fetched by GET with the listing id,
 * while new bid actions and hold-failure reports are posted as DTOs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Bidding;

namespace Phoenix.Website.Frontend.Clients;

public class BidClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Bid")
{
    public Task<Result<List<BidDto>>> GetAllBidsAsync(long listingId) => GetAsync<List<BidDto>>("GetAllBids", new { listingId = listingId});

    /// <summary>
    /// Only adding a bid returns a typed response; the failure report returns a bare Result.
    /// </summary>
    public Task<Result<CreateBidActionResponseDto>> AddBidAsync(BidActionDto bidAction) => PostAsync<CreateBidActionResponseDto>("AddBid", bidAction);
    
    public Task<Result> SendHoldFailureNotificationAsync( BidHoldFailedDto dto) => PostAsync("SendHoldFailureNotification", dto);
}
