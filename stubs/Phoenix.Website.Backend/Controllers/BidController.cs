// Stand-in backend: the Bid calls of the site. A placed bid reaches the listing's room (OnListingUpdateReceived, and
// OnAuctionEndTimeUpdated when it moved the end); a failed card hold is kept for support and the bidder is told by e-mail,
// which is written to the log instead of being sent.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Hubs;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class BidController(BackendStore store, IHubContext<WebsiteHub> hub, ILogger<BidController> logger) : ApiController(store)
{
    [HttpGet]
    public Result<List<BidDto>> GetAllBids(long listingId) => Store.BidsOn(listingId, CurrentUser?.User.Id ?? 0);

    [HttpPost]
    public async Task<Result<CreateBidActionResponseDto>> AddBid([FromBody] BidActionDto dto)
    {
        var endBefore = Store.FindListing(dto.ListingId)?.Public.Auction.ActualEndTime;
        var result = Store.PlaceBid(CurrentUser, dto, DateTime.UtcNow);
        if (result.Value?.BidAction is { } action)
        {
            var room = hub.Clients.Group(WebsiteHub.ListingRoom(action.ListingId));
            await room.SendAsync("OnListingUpdateReceived", Store.ListingUpdate(action.ListingId));
            if (action.UpdatedEndTime != endBefore)
                await room.SendAsync("OnAuctionEndTimeUpdated",
                    new AuctionExtensionUpdate { ListingId = action.ListingId, ActualEndTime = action.UpdatedEndTime });
        }
        return result;
    }

    [HttpPost]
    public Result SendHoldFailureNotification([FromBody] BidHoldFailedDto dto)
    {
        if (CurrentUser is not { } user)
            return new UserNotSignedInException();
        Store.AddHoldFailure(user, dto, DateTime.UtcNow);
        logger.LogInformation("E-mail to {Email}: your bid of {Amount} on listing {ListingId} was not placed: the hold on your card failed ({Error}).",
            user.User.Email, dto.Amount, dto.ListingId, dto.Error);
        return Result.Empty;
    }
}
