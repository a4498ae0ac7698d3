// Stand-in for the real backend's data (the platform services behind the BFF): everything lives in memory,
// seeded from Data/seed.json at start; what the site's calls create is kept here and read back.
using System.Text.Json;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Image;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Dtos.Press;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    public object Sync { get; } = new();

    public List<UserRecord> Users { get; } = new();
    public List<ListingDto> Listings { get; } = new();
    public List<CategoryDto> Categories { get; } = new();
    public List<HeroSlideDto> HeroSlides { get; } = new();
    public List<Phoenix.Website.Shared.Dtos.Image.TeamMemberDto> TeamMembers { get; } = new();
    public List<PressSectionDto> PressSections { get; } = new();

    private long _nextId = 10_000;
    public long NextId() => Interlocked.Increment(ref _nextId);

    public BackendStore(IWebHostEnvironment environment) : this(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "seed.json"))) { }

    public BackendStore(string seedJson)
    {
        var seed = JsonSerializer.Deserialize<Seed>(seedJson, BackendJson.Options)!;
        var now = DateTime.UtcNow;

        Users.AddRange(seed.Users);
        Categories.AddRange(seed.Categories);
        TeamMembers.AddRange(seed.TeamMembers);
        PressSections.AddRange(seed.PressSections);
        Invoices.AddRange(seed.Invoices);
        Cards.AddRange(seed.Cards);

        // listing times are given in hours from the start of the server, so the seeded phases stay current; none: not scheduled
        DateTime At(double? hours) => hours is { } h ? now.AddHours(h) : DateTime.MaxValue;
        foreach (var entry in seed.Listings)
        {
            var auction = entry.Listing.Public.Auction;
            auction.PreviewTime = At(entry.PreviewHours);
            auction.StartTime = At(entry.StartHours);
            auction.ActualEndTime = auction.OriginalEndTime = At(entry.EndHours);
            entry.Listing.Public.Cache.OwnerUsername = FindUser(entry.Listing.OwnerUserProfileId)?.User.Username ?? "";
            Listings.Add(entry.Listing);
        }

        SeedBidding(seed.Bidding, now);
        SeedComments(seed.Comments, now);

        foreach (var slide in seed.HeroSlides)
        {
            slide.Listing = Listings.FirstOrDefault(l => l.Id == slide.ListingId);
            HeroSlides.Add(slide);
        }
    }

    public UserRecord? FindUser(long id) => Users.FirstOrDefault(u => u.User.Id == id);

    public UserRecord? FindUser(string usernameOrEmail) => Users.FirstOrDefault(u =>
        string.Equals(u.User.Username, usernameOrEmail, StringComparison.OrdinalIgnoreCase) ||
        string.Equals(u.User.Email, usernameOrEmail, StringComparison.OrdinalIgnoreCase));

    public ListingDto? FindListing(long id) => Listings.FirstOrDefault(l => l.Id == id);

    private class Seed
    {
        public List<UserRecord> Users { get; set; } = new();
        public List<CategoryDto> Categories { get; set; } = new();
        public List<SeedListing> Listings { get; set; } = new();
        public List<HeroSlideDto> HeroSlides { get; set; } = new();
        public List<Phoenix.Website.Shared.Dtos.Image.TeamMemberDto> TeamMembers { get; set; } = new();
        public List<PressSectionDto> PressSections { get; set; } = new();
        public BiddingSeed Bidding { get; set; } = new();
        public List<SeedComment> Comments { get; set; } = new();
        public List<InvoiceRecord> Invoices { get; set; } = new();
        public List<CardRecord> Cards { get; set; } = new();
    }

    private class SeedListing
    {
        public double? PreviewHours { get; set; }
        public double? StartHours { get; set; }
        public double? EndHours { get; set; }
        public ListingDto Listing { get; set; } = new();
    }
}

/// <summary>A person known to the backend: the profile the site sees, and what only the backend keeps.</summary>
public class UserRecord
{
    public UserDto User { get; set; } = new();
    public string Password { get; set; } = "";
}
