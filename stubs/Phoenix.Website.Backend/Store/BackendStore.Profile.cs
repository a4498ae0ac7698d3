// Stand-in backend: what the profile pages show of a person, computed from what people did: the listings they own (drafts
// and submissions included), the listings they bid on or watch, their comments, their invoices (seeded: the platform's
// billing issues them), and what others may see of them (the public profile; the contact details of the other party once
// an auction between them has ended).
using Phoenix.Common.Enums;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Dtos.Invoice;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public List<InvoiceRecord> Invoices { get; } = new();

    public UserRecord? FindByUsername(string username) =>
        Users.FirstOrDefault(u => string.Equals(u.User.Username, username, StringComparison.OrdinalIgnoreCase));

    /// <summary>Everything a person has put up for sale, from drafts to archived auctions, the latest first.</summary>
    public List<ListingDto> ListingsOwnedBy(long userId)
    {
        lock (Sync)
            return Listings.Where(l => l.OwnerUserProfileId == userId).OrderByDescending(l => l.Id).ToList();
    }

    /// <summary>What the public sees of a person's listings: those shown on the site, except withdrawn ones.</summary>
    public List<ListingDto> PublicListingsOf(long userId, DateTime now) => ListingsOwnedBy(userId)
        .Where(l => IsVisible(l, now) && l.Public.Auction.Status != ListingAuctionStatus.Withdrawn).ToList();

    /// <summary>The listings a person bid on, the one with their latest bid first.</summary>
    public List<ListingDto> ListingsBidOnBy(long userId)
    {
        lock (Sync)
            return BidsBy(userId).Select(g => FindListing(g.Key)).OfType<ListingDto>().ToList();
    }

    /// <summary>A person's bidding on each listing shown on the site: their highest bid, its count and the latest time.</summary>
    public List<BidListingDto> BidListingsOf(long userId, DateTime now)
    {
        lock (Sync)
            return BidsBy(userId)
                .Select(g => (Bids: g, Listing: FindListing(g.Key)))
                .Where(x => x.Listing is not null && IsVisible(x.Listing, now))
                .Select(x => new BidListingDto
                {
                    ListingId = x.Listing!.Id, Public = x.Listing.Public, UserBid = x.Bids.Max(b => b.Amount),
                    BidCount = x.Bids.Count(), BidTime = x.Bids.Max(b => b.CreatedAt),
                })
                .ToList();
    }

    /// <summary>A person's comments on listings shown on the site, the latest first, each with its listing (deleted ones left out).</summary>
    public List<CommentedListingDto> CommentedListingsOf(long userId, int limit, int offset, DateTime now)
    {
        lock (Sync)
        {
            var comments = Comments.Where(c => c.AuthorId == userId && c.ErasedAt is null)
                .Select(c => (Comment: c, Listing: FindListing(c.ListingId)))
                .Where(x => x.Listing is not null && IsVisible(x.Listing, now))
                .OrderByDescending(x => x.Comment.CreatedAt).ToList();
            return comments.Skip(offset).Take(limit).Select(x => new CommentedListingDto
            {
                CommentTime = x.Comment.CreatedAt, TotalCount = comments.Count, ListingComment = x.Comment.Text.ToString(),
                ListingId = x.Listing!.Id, Public = x.Listing.Public,
            }).ToList();
        }
    }

    public List<ListingDto> FavoriteListingsOf(long userId)
    {
        lock (Sync)
            return SubscriptionsOf(userId).Select(FindListing).OfType<ListingDto>().Reverse().ToList();
    }

    public List<InvoiceDto> InvoicesOf(long userId)
    {
        lock (Sync)
            return Invoices.Where(i => i.UserProfileId == userId).Select(i => i.Invoice).OrderByDescending(i => i.IssueDate).ToList();
    }

    public ProfileSummaryDto SummaryOf(long userId) => new()
    {
        ListingsCount = ListingsOwnedBy(userId).Count,
        BidsCount = ListingsBidOnBy(userId).Count,
        InvoicesCount = InvoicesOf(userId).Count,
        FavoritesCount = SubscriptionsOf(userId).Count,
    };

    public static PublicUserDto PublicProfile(UserDto user) => new()
    {
        ProfilePhoto = user.ProfilePhoto ?? "", Username = user.Username ?? "", Bio = user.Bio ?? "", JoinedDate = user.JoinedDate,
        HasBan = user.HasBan, HasCommentBan = user.HasCommentBan, HasBidBan = user.HasBidBan,
        HasVerifiedEmail = user.IsEmailAddressVerified, HasVerifiedID = user.IdvApprovalStatus == IDVApprovalStatus.Approved,
    };

    /// <summary>
    /// The contact details of <paramref name="otherId"/> for <paramref name="user"/>: only the seller and the winning bidder
    /// of an auction that ended with a sale see each other's.
    /// </summary>
    public Result<PostAuctionUserDto> PostAuctionContact(UserRecord? user, long otherId)
    {
        if (user is null)
            return new UserNotSignedInException();
        lock (Sync)
        {
            var other = FindUser(otherId)?.User;
            if (other is null)
                return new UserNotFoundException();
            var userId = user.User.Id;
            var parties = Listings.Any(l => l.Public.Auction.Status is ListingAuctionStatus.Ended or ListingAuctionStatus.Sold &&
                ((l.OwnerUserProfileId == userId && l.Public.Cache.HighestBidderUserProfileId == otherId) ||
                 (l.OwnerUserProfileId == otherId && l.Public.Cache.HighestBidderUserProfileId == userId)));
            if (!parties)
                return new UnauthorizedException();
            return new PostAuctionUserDto
            {
                GivenNames = other.GivenNames ?? "", LastName = other.LastName ?? "", Email = other.Email, Username = other.Username ?? "",
                Phone = other.Phone?.ToString() ?? "", Bio = other.Bio ?? "", ProfilePhoto = other.ProfilePhoto ?? "",
            };
        }
    }

    private IEnumerable<IGrouping<long, BidDto>> BidsBy(long userId) => Bids.Where(b => b.UserProfileId == userId)
        .GroupBy(b => b.ListingId).OrderByDescending(g => g.Max(b => b.CreatedAt));
}

/// <summary>An invoice the platform's billing issued to a person.</summary>
public class InvoiceRecord
{
    public long UserProfileId { get; set; }
    public InvoiceDto Invoice { get; set; } = new();
}
