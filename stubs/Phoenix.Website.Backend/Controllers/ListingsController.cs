// Stand-in backend: the Listings calls of the site, answered from the listings in memory.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Base.Shared.Exceptions;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Backend.Controllers;

public class ListingsController(BackendStore store) : ApiController(store)
{
    [HttpPost]
    public Result<ListingPagedDto> GetListings([FromBody] ListingQueryDto query) => Store.QueryListings(query, DateTime.UtcNow);

    [HttpGet]
    public Result<SuggestionDataDto> GetSuggestions(int limit, string? searchTerm) => Store.Suggest(limit, searchTerm ?? "", DateTime.UtcNow);

    [HttpGet]
    public Result<ListingDto> GetListingByAuctionKey(string auctionKey, bool skipCache) =>
        Found(Store.Listings.FirstOrDefault(l => l.AuctionKey == auctionKey));

    [HttpGet]
    public Result<ListingDto> GetListingByLotNumberAndSlug(long lotNumber, string slug) =>
        Found(Store.Listings.FirstOrDefault(l => l.Public.LotNumber == lotNumber && l.Public.Slug == slug));

    [HttpGet]
    public Result<List<ListingDto>> GetAllUserListings() =>
        CurrentUser is { } user ? Store.ListingsOwnedBy(user.User.Id) : new UserNotSignedInException();

    [HttpGet]
    public Result<List<ListingDto>> GetUserListings(string username) =>
        Store.FindByUsername(username) is { } user ? Store.PublicListingsOf(user.User.Id, DateTime.UtcNow) : new UserNotFoundException();

    [HttpGet]
    public Result<List<BidListingDto>> GetBidListings(string username) =>
        Store.FindByUsername(username) is { } user ? Store.BidListingsOf(user.User.Id, DateTime.UtcNow) : new UserNotFoundException();

    [HttpGet]
    public Result<List<CommentedListingDto>> GetCommentedListings(string username, int limit, int offset) =>
        Store.FindByUsername(username) is { } user ? Store.CommentedListingsOf(user.User.Id, limit, offset, DateTime.UtcNow) : new UserNotFoundException();

    [HttpPost]
    public Result AddReview([FromBody] ListingReviewDto review) => Store.Review(CurrentUser, review, DateTime.UtcNow);

    [HttpPost]
    public Result ReportCarFaxView([FromBody] long listingId) => Store.ReportCarfaxView(listingId);

    private static Result<ListingDto> Found(ListingDto? listing) =>
        listing is null ? new EntityNotFoundException() : listing;
}
