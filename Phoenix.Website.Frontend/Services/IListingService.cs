/*
 * Defines the listing operations the frontend depends on: filtered paging, bulk and favorite
 * loads, search suggestions, status counts, lookups by lot number and slug or by auction key,
 * submitting and approving changes, per-user queries, and two events that push live view-count and
 * listing updates to subscribers.
 */
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Frontend.Services
{
    public interface IListingService
    {
        public event ListingViewDelegate? OnViewCountUpdate;
        public event ListingUpdateDelegate? OnListingUpdate;
        public Task<ListingPagedDto> LoadAsync(ListingQueryDto selectedFilters);
        public Task<List<ListingDto>> LoadAllAsync();
        public Task<SuggestionDataDto> GetSuggestionsAsync(int limit, string searchTerm);
        public Task<List<ListingDto>> LoadFavoriteListingsAsync();
        /// <summary>
        /// Omitting the search term passes null, which all three count methods accept.
        /// </summary>
        public Task<int> GetTotalPendingCountAsync(string? searchTerm = null);
        public Task<int> GetTotalLiveListingsCountAsync(string? searchTerm = null);
        public Task<int> GetTotalPreviousCountAsync(string? searchTerm = null);
        /// <summary>
        /// Single-listing lookups return a Result wrapper, so callers check the Result instead of
        /// receiving a bare DTO.
        /// </summary>
        public Task<Result<ListingDto>> GetByLotNumberAndSlugAsync(int lotNumber, string slug);
        /// <summary>
        /// skipCache defaults to false when omitted.
        /// </summary>
        public Task<Result<ListingDto>> GetByAuctionKeyAsync(string auctionKey, bool skipCache = false);
        public Task ApproveChangesAsync(string auctionKey);
        public Task SubmitChangesAsync(string auctionKey, string changes);
        public Task<Result<List<ListingDto>>> GetAllUserListingsAsync();
        public Task<Result<List<ListingDto>>> GetAllUserListingsAsync(string username);
        /// <summary>
        /// offset defaults to 0, so a call that gives only limit starts at the first item.
        /// </summary>
        public Task<List<CommentedListingDto>> GetCommentedListingsAsync(string username, int limit, int offset = 0);
        public Task<List<BidListingDto>> GetBidListingsAsync(string username);
        public Task ReportCarfaxViewAsync(long listingId);
    }
}
