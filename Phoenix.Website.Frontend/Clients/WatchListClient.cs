/*
 * Reads a listing's watchlist entry and adds entries through api/v1/WatchList.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Base.Frontend.Services;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Notification;

namespace Phoenix.Website.Frontend.Clients;

public class WatchListClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/WatchList")
{
    public Task<Result<WatchlistDto>> GetListingWatchlistAsync(int listingId) => GetAsync<WatchlistDto>("GetListingWatchlist", new { listingId = listingId });

    /// <summary>
    /// The DTO is posted wrapped in an object with a Notification property, not as the body itself,
    /// and the reply is a bool.
    /// </summary>
    public Task<Result<bool>> AddToWatchlistAsync(WatchlistDto notification) => PostAsync<bool>("AddToWatchlist", new { Notification = notification });
}
