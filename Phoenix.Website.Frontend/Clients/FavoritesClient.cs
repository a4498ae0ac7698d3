/*
 * Handles listing subscriptions via api/v1/Favorites. Adding and removing a subscription both use
 * GET with the listing id; the other two calls list subscribed ids or full favorite listings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Clients;

public class FavoritesClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Favorites")
{
    /// <summary>
    /// The shorthand new { listingId } gives the same property name as the explicit form in
    /// RemoveSubscriptionAsync, and the trailing comma changes nothing.
    /// </summary>
    public Task<Result> AddSubscriptionAsync(long listingId) => GetAsync("AddSubscription", new { listingId,  });
    
    public Task<Result<List<long>>> GetAllSubscribedListingsAsync() => GetAsync<List<long>>("GetAllSubscribedListings");
    
    public Task<Result<List<ListingDto>>> GetFavoriteListingsAsync() => GetAsync<List<ListingDto>>("GetFavoriteListings");
    
    public Task<Result> RemoveSubscriptionAsync(long listingId) => GetAsync("RemoveSubscription", new { listingId = listingId});
}
