// Stand-in backend: the Favorites calls of a listing's page (watch, notify me): the listings each person watches.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class FavoritesController(BackendStore store) : ApiController(store)
{
    [HttpGet]
    public Result AddSubscription(long listingId) =>
        CurrentUser is { } user ? Store.Subscribe(user.User.Id, listingId, true) : new UserNotSignedInException();

    [HttpGet]
    public Result RemoveSubscription(long listingId) =>
        CurrentUser is { } user ? Store.Subscribe(user.User.Id, listingId, false) : new UserNotSignedInException();

    [HttpGet]
    public Result<List<long>> GetAllSubscribedListings() =>
        CurrentUser is { } user ? Store.SubscriptionsOf(user.User.Id) : new UserNotSignedInException();

    [HttpGet]
    public Result<List<ListingDto>> GetFavoriteListings() =>
        CurrentUser is { } user ? Store.FavoriteListingsOf(user.User.Id) : new UserNotSignedInException();
}
