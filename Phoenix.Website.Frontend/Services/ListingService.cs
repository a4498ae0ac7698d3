/*
 * Wraps the listings and favorites clients for the frontend and also relays real-time listing
 * messages from the connection service. Most loaders turn a failed or empty client result into an
 * empty object, an empty list or zero, logging in most cases, so pages can render without checking
 * for errors. The user-listing, lookup and Carfax methods pass the client call through without
 * inspecting it. The constructor registers two hub handlers once per instance and re-raises their
 * payloads as C# events, so components subscribe to this service rather than to the hub.
 */
namespace Phoenix.Website.Frontend.Services
{
    using System;
    using Microsoft.Extensions.Logging;
    using Phoenix.Website.Frontend.Clients;
    using Phoenix.Website.Shared.Data;
    using Phoenix.Website.Shared.Types;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Phoenix.Common.Types;
    using Phoenix.Common.Enums;
    using Phoenix.Website.Shared.Dtos.Listing;
    using Phoenix.Common.Results;
    using static Phoenix.Website.Shared.Dtos.Listing.ListingDto;
    using Microsoft.AspNetCore.SignalR.Client;
    using Microsoft.JSInterop;


    public class ListingService : IListingService
    {
        protected ILogger<ListingService> Logger { get; }
        protected ListingsClient ListingClient { get; }
        protected FavoritesClient FavoritesClient { get; }
        protected NavigationManager NavigationManager { get; }
        protected IConnectionService ConnectionService { get; }

        /// <summary>
        /// Raised with only the count taken from a ViewCountUpdate message; the null-conditional
        /// invoke skips it when no component has subscribed.
        /// </summary>
        public event ListingViewDelegate? OnViewCountUpdate;
        /// <summary>
        /// Raised with the whole ListingRtm payload as received; unlike view counts, a null payload
        /// is not filtered out before invoking.
        /// </summary>
        public event ListingUpdateDelegate? OnListingUpdate;

        public ListingService(
            ILogger<ListingService> logger,
            ListingsClient listingClient,
            FavoritesClient favoritesClient,
            NavigationManager navigationManager,
            IConnectionService connectionService)
        {
            Logger = logger;
            ListingClient = listingClient;
            FavoritesClient = favoritesClient;
            NavigationManager = navigationManager;
            ConnectionService = connectionService;

            // Handlers are registered in the constructor, so they stay active for this instance's
            // lifetime. A null view message is logged and dropped, so OnViewCountUpdate only fires
            // with a real count.
            ConnectionService.On<ViewCountUpdate>("OnViewCountReceived", viewCount =>
            {
                if(viewCount == null)
                {
                    Logger.LogError("View update is null");
                    return;
                }

                OnViewCountUpdate?.Invoke(viewCount.ViewCount);
            });

            ConnectionService.On<ListingRtm>("OnListingUpdateReceived", update =>
            {
                OnListingUpdate?.Invoke(update);
            });
        }

        /// <summary>
        /// Exception is checked before Value, so a failed call logs its exception rather than the
        /// null message. Both failures return an empty ListingPagedDto, so callers cannot tell a
        /// failure from a page with no matches.
        /// </summary>
        public async Task<ListingPagedDto> LoadAsync(ListingQueryDto selectedFilters)
        {
            var listingResult = await ListingClient.GetListingsAsync(selectedFilters);
            if(listingResult.Exception != null)
            {
                Logger.LogError("Failed to load sorted listings due to exception:\n{Exception}", listingResult.Exception);
                return new ListingPagedDto()
                {
                    
                };
            }

            if (listingResult.Value == null)
            {
                Logger.LogError("Sorted listings were null");
                return new ListingPagedDto();
            }

            return listingResult.Value;
        }

        /// <summary>
        /// Only Value is checked here, so a null Value for any reason logs the same message and
        /// yields an empty list.
        /// </summary>
        public async Task<List<ListingDto>> LoadAllAsync()
        {
            var listingResult = await ListingClient.GetAllListingsAsync();
            if(listingResult.Value == null)
            {
                Logger.LogError("listings were null");
                return new List<ListingDto>();
            }

            return listingResult.Value;
        }

        /// <summary>
        /// Both overloads return the client's Result unchanged, so callers must check Exception and
        /// Value themselves; this one takes no username.
        /// </summary>
        public async Task<Result<List<ListingDto>>> GetAllUserListingsAsync()
        {
            return await ListingClient.GetAllUserListingsAsync();
        }

        public async Task<Result<List<ListingDto>>> GetAllUserListingsAsync(string username)
        {
            return await ListingClient.GetUserListingsAsync(username);
        }

        /// <summary>
        /// limit and offset pass through unchanged, with offset defaulting to 0 for the first page.
        /// An exception or a null Value both yield an empty list, but only the exception is logged.
        /// </summary>
        public async Task<List<CommentedListingDto>> GetCommentedListingsAsync(string username, int limit, int offset = 0)
        {
            var result = await ListingClient.GetCommentedListingsAsync(username, limit, offset);
            if(result.Exception is not null)
            {
                Logger.LogError("Could not get commented listings {Exception}", result.Exception);
                return new List<CommentedListingDto>();
            }

            return result.Value ?? new List<CommentedListingDto>();
        }

        public async Task<List<BidListingDto>> GetBidListingsAsync(string username)
        {
            var result = await ListingClient.GetBidListingsAsync(username);
            if(result.Exception is not null)
            {
                Logger.LogError("Could not get bid listings {Exception}", result.Exception);
                return new List<BidListingDto>();
            }

            if(result.Value == null)
            {
                return new List<BidListingDto>();
            }

            // Sorts newest bid first, so bids placed at 10:00 and 12:00 come back as 12:00 then
            // 10:00.
            return result.Value.OrderByDescending(l => l.BidTime).ToList();
        }

        public async Task<SuggestionDataDto> GetSuggestionsAsync(int limit, string searchTerm)
        {
            // Lowercases the term before sending, so "BMW" and "bmw" make the same request. A null
            // searchTerm throws NullReferenceException here, before any call. Both failure paths
            // return an empty SuggestionDataDto without logging.
            var result = await ListingClient.GetSuggestionsAsync(limit, searchTerm.ToLower());
            if(result.Exception != null)
            {
                return new SuggestionDataDto();
            }

            if (result.Value == null)
            {
                return new SuggestionDataDto();
            }

            return result.Value;
        }

        public async Task<List<ListingDto>> LoadFavoriteListingsAsync()
        {
            var listingResult = await FavoritesClient.GetFavoriteListingsAsync();
            if(listingResult.Exception != null)
            {
                Logger.LogError("Failed to load listings due to exception:\n{Exception}", listingResult.Exception);
                return new List<ListingDto>();
            }
            if (listingResult.Value == null)
            {
                Logger.LogError("listings were null");
                return new List<ListingDto>();
            }

            return listingResult.Value;
        }

        /// <summary>
        /// A failed call returns 0, which looks the same as no pending listings; otherwise the int
        /// Value is returned as is. A null searchTerm is passed on unchanged, as in the two count
        /// methods below.
        /// </summary>
        public async Task<int> GetTotalPendingCountAsync(string? searchTerm = null)
        {
            var result = await ListingClient.GetTotalPreviewListingsCountAsync(searchTerm);
            if (result.Exception != null)
            {
                Logger.LogError("Failed to get listings count due to exception:\n{Exception}", result.Exception);
                return 0;
            }
            
            return result.Value;
        }

        public async Task<int> GetTotalLiveListingsCountAsync(string? searchTerm = null)
        {
            var result = await ListingClient.GetTotalLiveListingsCountAsync(searchTerm);
            if (result.Exception != null)
            {
                Logger.LogError("Failed to get listings count due to exception:\n{Exception}", result.Exception);
                return 0;
            }

            return result.Value;
        }

        public async Task<int> GetTotalPreviousCountAsync(string? searchTerm = null)
        {
            var result = await ListingClient.GetTotalPreviousListingsCountAsync(searchTerm);
            if (result.Exception != null)
            {
                Logger.LogError("Failed to get listings count due to exception:\n{Exception}", result.Exception);
                return 0;
            }

            return result.Value;
        }
        /// <summary>
        /// Passes the client Result through unchanged, so a missing listing or a failure has to be
        /// detected by the caller.
        /// </summary>
        public async Task<Result<ListingDto>> GetByLotNumberAndSlugAsync(int lotNumber, string slug)
        {
            return await ListingClient.GetListingByLotNumberAndSlugAsync(lotNumber, slug);
        }

        /// <summary>
        /// skipCache defaults to false and is forwarded as is to the client.
        /// </summary>
        public async Task<Result<ListingDto>> GetByAuctionKeyAsync(string auctionKey, bool skipCache = false)
        {
            return await ListingClient.GetListingByAuctionKeyAsync(auctionKey, skipCache);
        }

        /// <summary>
        /// Approval is recorded as a review with IsApproved true and no Feedback. A failure is only
        /// logged, not thrown or returned, so the caller gets no sign that it failed.
        /// </summary>
        public async Task ApproveChangesAsync(string auctionKey)
        {
            // Create new ListingReview and save to listing
            var listingReview = new ListingReviewDto
            {
                IsApproved = true,
                AuctionKey = auctionKey
            };
            var approveResult = await ListingClient.AddReviewAsync(listingReview);
            if (approveResult.Exception != null)
            {
                Logger.LogError("Failed to approve the listing due to exception:\n{Exception}", approveResult.Exception);
            }
        }

        /// <summary>
        /// A change request uses the same AddReviewAsync call as approval, with IsApproved false
        /// and the requested changes carried in Feedback; failures are likewise only logged.
        /// </summary>
        public async Task SubmitChangesAsync(string auctionKey, string changes)
        {
            // Create new ListingReview and save to listing
            var listingReview = new ListingReviewDto
            {
                IsApproved = false,
                Feedback = changes,
                AuctionKey = auctionKey
            };
            var reviewResult = await ListingClient.AddReviewAsync(listingReview);
            if (reviewResult.Exception != null)
            {
                Logger.LogError("Failed to submit the listing changes due to exception:\n{Exception}", reviewResult.Exception);
            }
        }

        public async Task ReportCarfaxViewAsync(long listingId)
        {
            // The report call is awaited, but whatever it returns is not inspected.
            await ListingClient.ReportCarFaxViewAsync(listingId);
        }
    }
}
