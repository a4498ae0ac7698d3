// Stand-in backend: the platform's bidding, in memory. Each bid comes from a bidder's bid action (a one-time amount, or an
// absentee opening amount with a maximum, an increment and leave to jump to the reserve price); a bid must reach the next
// valid amount (the highest bid plus the increment of its bid band); absentee maximums answer each other; a bid in the last
// minutes moves the end of the auction. The card hold stands in for a payment with Stripe, a billing service: it is refused
// (a StripeException with a decline message) unless a test's own call sets AuthorizeHolds, and asks for 3-D Secure only when
// a test's own call sets RequireThreeDSecure.
using Phoenix.Common.Enums;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Bidding;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Types;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    /// <summary>A bid closer than this to the end of its auction moves the end to this long after the bid.</summary>
    public static readonly TimeSpan ExtensionWindow = TimeSpan.FromMinutes(2);

    public List<BidDto> Bids { get; } = new();
    public List<BidActionResponseDto> BidActions { get; } = new();
    /// <summary>The reserve price of each listing that has one; the site never sees it.</summary>
    public Dictionary<long, decimal> ReservePrices { get; } = new();
    public List<BidHoldFailure> HoldFailures { get; } = new();

    /// <summary>Set only by a test's own call: a bid's card hold is then authorized; otherwise it is refused.</summary>
    public bool AuthorizeHolds { get; set; }

    /// <summary>Set only by a test's own call: a bid's card hold then waits for the bidder's 3-D Secure confirmation.</summary>
    public bool RequireThreeDSecure { get; set; }

    private readonly HashSet<string> _pendingHolds = new();

    /// <summary>A listing's bids, oldest first; a bidder's maximum is shown to that bidder only.</summary>
    public List<BidDto> BidsOn(long listingId, long viewerId)
    {
        lock (Sync)
            return Bids.Where(b => b.ListingId == listingId).OrderBy(b => b.CreatedAt)
                .Select(b => new BidDto
                {
                    ListingId = b.ListingId, Username = b.Username, Increment = b.Increment, Amount = b.Amount,
                    MaxAmount = b.UserProfileId == viewerId ? b.MaxAmount : 0, CreatedAt = b.CreatedAt,
                    ProfileImage = b.ProfileImage, IsAbsentee = b.IsAbsentee, UserProfileId = b.UserProfileId,
                })
                .ToList();
    }

    /// <summary>The lowest amount a bid over <paramref name="highest"/> may have.</summary>
    public static decimal NextValidAmount(ListingDto listing, decimal highest) => highest + listing.Public.Auction.BidBands
        .Where(b => b.MinimumThreshold <= highest).OrderBy(b => b.MinimumThreshold).LastOrDefault()?.MinimumIncrement ?? 0;

    public Result<CreateBidActionResponseDto> PlaceBid(UserRecord? bidder, BidActionDto dto, DateTime now)
    {
        if (bidder is null)
            return new UserNotSignedInException();
        var user = bidder.User;
        lock (Sync)
        {
            var listing = FindListing(dto.ListingId);
            if (listing is null)
                return new ListingNotFoundException();
            if (user.Id == listing.OwnerUserProfileId || user.HasBan || user.HasBidBan || !user.IsEmailAddressVerified ||
                !(user.HasValidCard || user.HoldOptional || user.IsVIP))
                return new UnauthorizedException();
            if (!listing.IsLive(now))
                return new AuctionEndedException();
            if (dto.Amount < NextValidAmount(listing, listing.Public.Cache.HighestBid) || (dto.MaxAmount > 0 && dto.MaxAmount < dto.Amount))
                return new BidTooLowException();

            // the hold on the bidder's card: refused unless authorized by a test; with 3-D Secure the bid waits until it comes
            // back with the confirmed transaction
            if (!AuthorizeHolds && !RequireThreeDSecure)
                return new StripeException("Your card was declined: the hold on it could not be placed.");
            if (RequireThreeDSecure && !_pendingHolds.Remove(dto.TransactionId ?? ""))
            {
                var intent = $"pi_stand_in_{NextId()}";
                _pendingHolds.Add(intent);
                return new CreateBidActionResponseDto { TransactionId = intent, ClientSecret = intent + "_secret" };
            }

            var action = new BidActionResponseDto
            {
                Id = NextId(), ListingId = listing.Id, UserProfileId = user.Id, CreatedAt = now, Increment = dto.Increment,
                MaxAmount = dto.MaxAmount, AllowReserveJump = dto.AllowReserveJump, CachedUsername = user.Username,
                CachedAvatar = user.ProfilePhoto,
            };
            BidActions.Add(action);
            var leader = listing.Public.Cache.HighestBidderUserProfileId;
            action.Amount = AddBid(listing, action, WithReserveJump(listing, action, dto.Amount), now);
            AnswerAbsenteeBids(listing, now);
            if (leader != 0 && leader != listing.Public.Cache.HighestBidderUserProfileId)
                NotifyOutbid(leader, listing, now);

            var auction = listing.Public.Auction;
            if (auction.ActualEndTime - now < ExtensionWindow)
                auction.ActualEndTime = now + ExtensionWindow;
            action.UpdatedEndTime = auction.ActualEndTime;
            return new CreateBidActionResponseDto { BidAction = action, TransactionId = dto.TransactionId };
        }
    }

    /// <summary>What a listing's viewers are told after its bids change.</summary>
    public ListingRtm ListingUpdate(long listingId)
    {
        lock (Sync)
        {
            var listing = FindListing(listingId)!;
            var cache = listing.Public.Cache;
            return new ListingRtm
            {
                ListingId = listing.Id, HighestBid = cache.HighestBid, HighestBidderUsername = cache.HighestBidderUsername,
                HighestBidderAvatarPath = cache.HighestBidderAvatarPath, HighestBidderUserProfileId = cache.HighestBidderUserProfileId,
                StartTime = listing.Public.Auction.StartTime, ActualEndTime = listing.Public.Auction.ActualEndTime,
                ReserveStatus = listing.Public.Auction.ReserveStatus, AuctionStatus = listing.Public.Auction.Status,
            };
        }
    }

    public void AddHoldFailure(UserRecord user, BidHoldFailedDto dto, DateTime now)
    {
        lock (Sync)
            HoldFailures.Add(new BidHoldFailure(user.User.Id, dto.ListingId, dto.Amount, dto.Error ?? "", now));
    }

    // Absentee bids answer the leader until no other bidder's maximum reaches the next valid amount. A challenger whose
    // maximum beats the leader's steps over the highest bid; one that can't bids its maximum and the leader answers over it
    // (an equal maximum leaves the earlier bidder leading).
    private void AnswerAbsenteeBids(ListingDto listing, DateTime now)
    {
        while (true)
        {
            var cache = listing.Public.Cache;
            var absentees = BidActions.Where(a => a.ListingId == listing.Id).GroupBy(a => a.UserProfileId)
                .Select(g => g.Last()).Where(a => a.MaxAmount > 0).ToList();
            var challenger = absentees
                .Where(a => a.UserProfileId != cache.HighestBidderUserProfileId && a.MaxAmount >= NextValidAmount(listing, cache.HighestBid))
                .OrderByDescending(a => a.MaxAmount).ThenBy(a => a.CreatedAt).FirstOrDefault();
            if (challenger is null)
                return;

            var leader = absentees.FirstOrDefault(a => a.UserProfileId == cache.HighestBidderUserProfileId);
            var highest = cache.HighestBid;
            if (leader is null || challenger.MaxAmount > leader.MaxAmount)
                AddBid(listing, challenger, StepOver(listing, challenger, highest), now);
            else
            {
                if (challenger.MaxAmount < leader.MaxAmount)
                    AddBid(listing, challenger, challenger.MaxAmount, now);
                AddBid(listing, leader, StepOver(listing, leader, challenger.MaxAmount), now);
            }
            if (cache.HighestBid <= highest)
                return;
        }
    }

    private decimal StepOver(ListingDto listing, BidActionResponseDto action, decimal highest) => WithReserveJump(listing, action,
        Math.Min(action.MaxAmount, Math.Max(NextValidAmount(listing, highest), highest + action.Increment)));

    private decimal WithReserveJump(ListingDto listing, BidActionResponseDto action, decimal amount) =>
        action.AllowReserveJump && ReservePrices.TryGetValue(listing.Id, out var reserve) && amount < reserve && reserve <= action.MaxAmount
            ? reserve
            : amount;

    private decimal AddBid(ListingDto listing, BidActionResponseDto action, decimal amount, DateTime now)
    {
        var bidder = FindUser(action.UserProfileId)!.User;
        Bids.Add(new BidDto
        {
            ListingId = listing.Id, Username = bidder.Username ?? "", Increment = action.Increment, Amount = amount,
            MaxAmount = action.MaxAmount, CreatedAt = now, ProfileImage = bidder.ProfilePhoto ?? "",
            IsAbsentee = action.MaxAmount > 0, UserProfileId = bidder.Id,
        });

        var cache = listing.Public.Cache;
        cache.HighestBid = amount;
        cache.BidCount++;
        cache.HighestBidderUserProfileId = bidder.Id;
        cache.HighestBidderUsername = bidder.Username ?? "";
        cache.HighestBidderAvatarPath = bidder.ProfilePhoto ?? "";
        if (ReservePrices.TryGetValue(listing.Id, out var reserve) && amount >= reserve)
            listing.Public.Auction.ReserveStatus = ReserveStatus.ReserveMet;
        return amount;
    }

    private void SeedBidding(BiddingSeed seed, DateTime now)
    {
        foreach (var (listingId, price) in seed.ReservePrices)
            ReservePrices[listingId] = price;
        foreach (var bid in seed.Bids)
        {
            var bidder = FindUser(bid.UserProfileId)!.User;
            Bids.Add(new BidDto
            {
                ListingId = bid.ListingId, Username = bidder.Username ?? "", Amount = bid.Amount, CreatedAt = now.AddHours(bid.Hours),
                ProfileImage = bidder.ProfilePhoto ?? "", UserProfileId = bidder.Id,
            });
        }
    }
}

/// <summary>A bid whose card hold failed, as the bidder's site reported it (support follows these up).</summary>
public record BidHoldFailure(long UserId, long ListingId, decimal Amount, string Error, DateTime CreatedAt);

/// <summary>The seeded bidding: the listings' reserve prices and their bids so far (times in hours from the start).</summary>
public class BiddingSeed
{
    public Dictionary<long, decimal> ReservePrices { get; set; } = new();
    public List<SeedBid> Bids { get; set; } = new();

    public class SeedBid
    {
        public long ListingId { get; set; }
        public long UserProfileId { get; set; }
        public decimal Amount { get; set; }
        public double Hours { get; set; }
    }
}
