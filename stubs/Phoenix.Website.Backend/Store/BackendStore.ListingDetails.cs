// Stand-in backend: what a listing's page records besides bids: its views (one per visit of a page), the people who
// watch it (favorites: they are notified about it), Carfax report views, the owner's review of a listing being prepared,
// and the messages sent from it (inquiries about an available-now car to the specialists, and messages to the seller).
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    /// <summary>The listings each person watches, by person.</summary>
    public Dictionary<long, List<long>> Subscriptions { get; } = new();
    public Dictionary<long, int> CarfaxViews { get; } = new();
    public List<ListingReviewRecord> Reviews { get; } = new();
    public List<ListingMessage> Messages { get; } = new();

    public long CountView(long listingId)
    {
        lock (Sync)
        {
            var listing = FindListing(listingId);
            return listing is null ? 0 : ++listing.Public.Cache.ViewCount;
        }
    }

    public List<long> SubscriptionsOf(long userId)
    {
        lock (Sync)
            return Subscriptions.TryGetValue(userId, out var ids) ? ids.ToList() : new();
    }

    public Result Subscribe(long userId, long listingId, bool subscribe)
    {
        lock (Sync)
        {
            var listing = FindListing(listingId);
            if (listing is null)
                return new ListingNotFoundException();
            if (!Subscriptions.TryGetValue(userId, out var ids))
                Subscriptions[userId] = ids = new();
            if (subscribe && !ids.Contains(listingId))
            {
                ids.Add(listingId);
                listing.Public.Cache.FavoriteCount++;
            }
            else if (!subscribe && ids.Remove(listingId))
                listing.Public.Cache.FavoriteCount--;
            return Result.Empty;
        }
    }

    public Result ReportCarfaxView(long listingId)
    {
        lock (Sync)
        {
            if (FindListing(listingId) is null)
                return new ListingNotFoundException();
            CarfaxViews[listingId] = CarfaxViews.GetValueOrDefault(listingId) + 1;
            return Result.Empty;
        }
    }

    /// <summary>The owner approves the prepared listing, or asks for changes.</summary>
    public Result Review(UserRecord? user, ListingReviewDto review, DateTime now)
    {
        if (user is null)
            return new UserNotSignedInException();
        lock (Sync)
        {
            var listing = Listings.FirstOrDefault(l => l.AuctionKey == review.AuctionKey);
            if (listing is null)
                return new ListingNotFoundException();
            if (listing.OwnerUserProfileId != user.User.Id)
                return new UnauthorizedException();
            listing.Catalog.PreparationStatus = review.IsApproved ? ListingPreparationStatus.Approved : ListingPreparationStatus.Unapproved;
            Reviews.Add(new ListingReviewRecord(listing.Id, user.User.Id, review.IsApproved, review.Feedback, now));
            return Result.Empty;
        }
    }

    /// <summary>Keeps a message sent from a listing's page; null when the listing is unknown.</summary>
    public ListingMessage? AddMessage(UserRecord user, long listingId, long toUserId, string text, DateTime now)
    {
        lock (Sync)
        {
            if (FindListing(listingId) is null)
                return null;
            var message = new ListingMessage(NextId(), listingId, user.User.Id, toUserId, text, now);
            Messages.Add(message);
            return message;
        }
    }
}

public record ListingReviewRecord(long ListingId, long UserId, bool IsApproved, string Feedback, DateTime CreatedAt);

/// <summary>A message from a listing's page: to its seller, or (ToUserId 0) an inquiry to the specialists.</summary>
public record ListingMessage(long Id, long ListingId, long FromUserId, long ToUserId, string Text, DateTime CreatedAt);
