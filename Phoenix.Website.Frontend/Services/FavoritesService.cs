/*
 * Keeps the signed-in user's favorite listing ids in memory, in sync with the server. The list is
 * loaded at construction and again whenever UserService reports a user change, and it is cleared
 * when no user is signed in. Add and remove call the server first. The local list is changed, and
 * OnChange raised, only after success. Dispose unhooks the user-change handler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Frontend.Services;

public class FavoritesService : IDisposable
{
    public event FavoritesServiceDelegate? OnChange;

    public IReadOnlyList<long> FavoriteListingIds => _favoriteListingIds;

    protected UserService UserService { get; }
    protected ILogger<FavoritesService> Logger { get; }
    protected FavoritesClient FavoritesClient { get; }

    private List<long> _favoriteListingIds = new();

    public FavoritesService(
        UserService userService,
        ILogger<FavoritesService> logger,
        FavoritesClient subscriptionClient)
    {
        UserService = userService;
        FavoritesClient = subscriptionClient;
        Logger = logger;

        userService.OnUserChanged += UserService_OnUserChanged;
        this.LoadFavoritesAsync().AndForget();
    }

    public void Dispose()
    {
        UserService.OnUserChanged -= UserService_OnUserChanged;
    }

    public async Task<Result> AddListingAsync(long listingId)
    {
        // Adding an existing favorite, or adding while signed out, returns an empty success
        // without calling the server.
        if (_favoriteListingIds.Contains(listingId)) return Result.Empty;
        if (UserService.User is null) return Result.Empty;

        var result = await FavoritesClient.AddSubscriptionAsync(listingId);
        if (result.Exception is not null)
        {
            Logger.LogError("Failed to add listing to favorites due to exception:\n{Exception}", result.Exception);
            return result;
        }

        _favoriteListingIds.Add(listingId);
        OnChange?.Invoke();
        return result;
    }

    public async Task RemoveListingAsync(long listingId)
    {
        // Uses the same guards as AddListingAsync, but failures here are only logged and nothing
        // is returned to the caller.
        if (!_favoriteListingIds.Contains(listingId)) return;
        if (UserService.User is null) return;

        var result = await FavoritesClient.RemoveSubscriptionAsync(listingId);
        if (result.Exception is not null)
        {
            Logger.LogError("Failed to remove listing from favorites due to exception:\n{Exception}", result.Exception);
            return;
        }

        _favoriteListingIds.Remove(listingId);
        OnChange?.Invoke();
    }

    public async Task<Result<List<ListingDto>>> LoadFavoriteListingsAsync()
    {
        if (UserService.User is null) return new UserNotSignedInException();

        // No known favorites means the request is skipped and a new, empty result is returned.
        if (_favoriteListingIds.Count == 0)
            return new Result<List<ListingDto>>();

        return await FavoritesClient.GetFavoriteListingsAsync();
    }

    private void UserService_OnUserChanged()
    {
        if (UserService.User is null)
        {
            // Clearing on sign-out does not raise OnChange; only a successful load does.
            _favoriteListingIds = new();
            return;
        }

        this.LoadFavoritesAsync().AndForget();
    }

    private async Task LoadFavoritesAsync()
    {
        if (UserService.User is null)
        {
            _favoriteListingIds = new();
            return;
        }

        var result = await FavoritesClient.GetAllSubscribedListingsAsync();
        if (result.Exception is not null)
        {
            Logger.LogError("Failed to get favorite listings due to exception: {Exception}", result.Exception);
            // On failure the list is emptied without raising OnChange.
            _favoriteListingIds = new();
            return;
        }

        // A null value from the server becomes an empty list.
        _favoriteListingIds = result.Value ?? new();
        OnChange?.Invoke();
    }
}
