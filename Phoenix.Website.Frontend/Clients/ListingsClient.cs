/*
 * Queries and updates auction listings through api/v1/Listings. Single listings are looked up by
 * auction key or by lot number plus slug, and filtered pages come from posting a ListingQueryDto.
 * User-centred lists take a username. Three count methods share one shape and differ only in the
 * action name. Reviews and CarFax views are reported by POST.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Frontend.Clients;

public class ListingsClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Listings")
{
    /// <summary>
    /// Both values travel as named properties of one anonymous object, so the property names must
    /// match what the action expects.
    /// </summary>
    public Task<Result<ListingDto>> GetListingByAuctionKeyAsync(string auctionKey, bool skipCache) => GetAsync<ListingDto>("GetListingByAuctionKey", new { auctionKey = auctionKey, skipCache = skipCache});

    public Task<Result<ListingDto>> GetListingByLotNumberAndSlugAsync(int lotNumber, string slug) => GetAsync<ListingDto>("GetListingByLotNumberAndSlug", new { lotNumber = lotNumber, slug = slug});

    /// <summary>
    /// Filters go as a POST body rather than as GET values, and the reply is a paged DTO rather
    /// than a plain list.
    /// </summary>
    public Task<Result<ListingPagedDto>> GetListingsAsync(ListingQueryDto filters) => PostAsync<ListingPagedDto>("GetListings", filters);

    public Task<Result<List<ListingDto>>> GetAllListingsAsync() => GetAsync<List<ListingDto>>("GetAllListings");

    /// <summary>
    /// new { username, limit, offset } takes its property names from the parameter names, so
    /// renaming a parameter renames the value sent.
    /// </summary>
    public Task<Result<List<CommentedListingDto>>> GetCommentedListingsAsync(string username, int limit, int offset) => GetAsync<List<CommentedListingDto>>("GetCommentedListings", new { username, limit, offset});

    public Task<Result<List<BidListingDto>>> GetBidListingsAsync(string username) => GetAsync<List<BidListingDto>>("GetBidListings", new { username});

    public Task<Result<List<ListingDto>>> GetAllUserListingsAsync() => GetAsync<List<ListingDto>>("GetAllUserListings");

    public Task<Result<List<ListingDto>>> GetUserListingsAsync(string username) => GetAsync<List<ListingDto>>("GetUserListings", new { username = username });
    
    public Task<Result<SuggestionDataDto>> GetSuggestionsAsync(int limit, string searchTerm) => GetAsync<SuggestionDataDto>("GetSuggestions", new { limit = limit, searchTerm = searchTerm});
    
    /// <summary>
    /// The preview, live and previous counts each send only the search term and return a single
    /// int.
    /// </summary>
    public Task<Result<int>> GetTotalPreviewListingsCountAsync(string searchTerm) => GetAsync<int>("GetTotalPreviewListingsCount", new { searchTerm = searchTerm});
    
    public Task<Result<int>> GetTotalLiveListingsCountAsync(string searchTerm) => GetAsync<int>("GetTotalLiveListingsCount", new { searchTerm = searchTerm});
    
    public Task<Result<int>> GetTotalPreviousListingsCountAsync(string searchTerm) => GetAsync<int>("GetTotalPreviousListingsCount", new { searchTerm = searchTerm});

    public Task<Result> AddReviewAsync(ListingReviewDto reviewDto) => PostAsync("AddReview", reviewDto);
    
    /// <summary>
    /// The listing id alone is posted as the body, not wrapped in a DTO.
    /// </summary>
    public Task<Result> ReportCarFaxViewAsync(long listingId) => PostAsync("ReportCarFaxView", listingId);
}
