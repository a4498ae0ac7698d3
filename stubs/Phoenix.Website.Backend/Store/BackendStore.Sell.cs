// Stand-in backend: sell your vehicle. A draft is a listing of its owner (unlisted, submission status Draft, under its
// submission key) with the wizard's form kept beside it; the form is saved as the person types and, once submitted (status
// Pending), can no longer be changed. The sell page's inquiries are kept too.
using System.Text.RegularExpressions;
using Phoenix.Base.Shared.Exceptions;
using Phoenix.Common.Enums;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Dtos.SellYourCar;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Store;

public partial class BackendStore
{
    /// <summary>The wizard's form of each draft listing, by submission key.</summary>
    public Dictionary<string, SubmissionDto> SubmissionForms { get; } = new();
    public List<SellInquiry> SellInquiries { get; } = new();

    /// <summary>The signed-in person's open draft, or a new one (with their contact details when signed in).</summary>
    public string GetOrCreateDraftKey(UserRecord? user, DateTime now)
    {
        lock (Sync)
        {
            if (user is not null && OpenDraftOf(user) is { } draft)
                return draft.SubmissionKey;
            return AddDraft(user, user is null ? new SubmissionContactDto() : ContactOf(user.User), now);
        }
    }

    /// <summary>The draft that the sell page's inquiry form starts: the person's open draft or a new one, with the form's contact.</summary>
    public string GetOrCreateDraftKey(UserRecord? user, SubmissionContactDto contact, DateTime now)
    {
        lock (Sync)
        {
            var draft = user is null ? null : OpenDraftOf(user);
            if (draft is null)
                return AddDraft(user, contact, now);
            var form = FormOf(draft);
            form.Contact = contact;
            form.ModifiedAt = now;
            return draft.SubmissionKey;
        }
    }

    public Result<SubmissionDto> GetDraft(string key)
    {
        lock (Sync)
        {
            var draft = FindEditableDraft(key, out var error);
            return draft is null ? new(error!) : new(WithOwnersContact(draft, FormOf(draft)));
        }
    }

    /// <summary>Keeps the form; a draft started by nobody signed in becomes the person's who saves it signed in.</summary>
    public Result SaveDraft(UserRecord? user, SaveSubmissionDto dto, DateTime now)
    {
        lock (Sync)
        {
            var draft = FindEditableDraft(dto.SubmissionKey, out var error);
            if (draft is null)
                return error!;
            if (draft.OwnerUserProfileId == 0 && user is not null)
            {
                draft.OwnerUserProfileId = user.User.Id;
                draft.Public.Cache.OwnerUsername = user.User.Username ?? "";
            }
            dto.Submission.ModifiedAt = now;
            SubmissionForms[draft.SubmissionKey] = WithOwnersContact(draft, dto.Submission);
            Describe(draft.Public, dto.Submission);
            return Result.Empty;
        }
    }

    /// <summary>Saves the form a last time and hands it in: the listing waits for the specialists' answer (Pending).</summary>
    public Result Submit(UserRecord? user, SaveSubmissionDto dto, DateTime now)
    {
        lock (Sync)
        {
            var saved = SaveDraft(user, dto, now);
            if (saved.Exception is null)
                Listings.First(l => l.SubmissionKey == dto.SubmissionKey).Submission.Status = ListingSubmissionStatus.Pending;
            return saved;
        }
    }

    public SellInquiry AddSellInquiry(UserRecord? user, SubmitInquiryDto dto, DateTime now)
    {
        lock (Sync)
        {
            var inquiry = new SellInquiry(NextId(), user?.User.Id, dto.GivenNames, dto.LastName, dto.Email, $"{dto.Phone.Prefix} {dto.Phone.Number}",
                dto.DeviceKey, now);
            SellInquiries.Add(inquiry);
            return inquiry;
        }
    }

    private ListingDto? OpenDraftOf(UserRecord user) => Listings.LastOrDefault(l =>
        l.OwnerUserProfileId == user.User.Id && l.SubmissionKey != "" && l.Submission.Status == ListingSubmissionStatus.Draft);

    private string AddDraft(UserRecord? user, SubmissionContactDto contact, DateTime now)
    {
        var key = Guid.NewGuid().ToString("N");
        Listings.Add(new ListingDto
        {
            Id = NextId(),
            OwnerUserProfileId = user?.User.Id ?? 0,
            SubmissionKey = key,
            Submission = { Status = ListingSubmissionStatus.Draft },
            Public =
            {
                IsUnlisted = true,
                Auction = { PreviewTime = DateTime.MaxValue, StartTime = DateTime.MaxValue, ActualEndTime = DateTime.MaxValue, OriginalEndTime = DateTime.MaxValue },
                Cache = { OwnerUsername = user?.User.Username ?? "" },
            },
        });
        SubmissionForms[key] = NewForm(contact, now);
        return key;
    }

    // the usages are values the wizard's distance inputs edit in place
    private static SubmissionDto NewForm(SubmissionContactDto contact, DateTime now) =>
        new() { Contact = contact, Vehicle = { EngineUsage = new(), ActualUsage = new() }, ModifiedAt = now };

    /// <summary>The draft's form; a draft listing that has none yet (a seeded one) starts from the listing and its owner.</summary>
    private SubmissionDto FormOf(ListingDto draft)
    {
        if (SubmissionForms.TryGetValue(draft.SubmissionKey, out var form))
            return form;
        var owner = FindUser(draft.OwnerUserProfileId);
        form = NewForm(owner is null ? new() : ContactOf(owner.User), DateTime.UtcNow);
        (form.Vehicle.Year, form.Vehicle.Make, form.Vehicle.Model) = (draft.Public.Year == 0 ? "" : draft.Public.Year.ToString(), draft.Public.BrandName, draft.Public.ModelName);
        return SubmissionForms[draft.SubmissionKey] = form;
    }

    /// <summary>A signed-in owner's draft carries their profile's contact as it is now (a phone added later shows in it).</summary>
    private SubmissionDto WithOwnersContact(ListingDto draft, SubmissionDto form)
    {
        if (FindUser(draft.OwnerUserProfileId) is { } owner)
        {
            var (profile, contact) = (ContactOf(owner.User), form.Contact ??= new());
            (contact.GivenNames, contact.LastName, contact.Email, contact.Phone) = (profile.GivenNames, profile.LastName, profile.Email, profile.Phone);
        }
        return form;
    }

    private ListingDto? FindEditableDraft(string key, out Exception? error)
    {
        var draft = string.IsNullOrEmpty(key) ? null : Listings.FirstOrDefault(l => l.SubmissionKey == key);
        error = draft is null ? new EntityNotFoundException()
            : draft.Submission.Status != ListingSubmissionStatus.Draft ? new SubmissionNotEditableException() : null;
        return error is null ? draft : null;
    }

    // a signed-in person's e-mail and phone are shown read-only in the wizard: they come from the profile
    private static SubmissionContactDto ContactOf(UserDto user) => new()
    {
        Email = user.Email,
        GivenNames = user.GivenNames ?? "",
        LastName = user.LastName ?? "",
        Phone = user.Phone ?? new(),
        Address = new()
        {
            Line1 = user.Address?.Line1 ?? "",
            CityName = user.Address?.CityName ?? "",
            StateName = user.Address?.StateName ?? "",
            PostalCode = user.Address?.PostalCode ?? "",
            CountryCode = user.Address?.CountryCode ?? CountryCode.Unspecified,
        },
    };

    /// <summary>What the owner's listing pages show of the vehicle, from the form.</summary>
    private static void Describe(ListingPublicDto listing, SubmissionDto form)
    {
        var vehicle = form.Vehicle;
        listing.Title = $"{vehicle.Year} {vehicle.Make} {vehicle.Model}".Trim();
        listing.Slug = Regex.Replace(listing.Title.ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-');
        (listing.BrandName, listing.ModelName) = (vehicle.Make, vehicle.Model);
        listing.Year = int.TryParse(vehicle.Year, out var year) ? year : 0;
        listing.IdentificationNumber = vehicle.VINOrChassisNo;
        listing.LegalEntityType = form.Contact?.LegalEntityType ?? default;
        listing.Address = form.Ownership?.ItemAddress ?? new();
        listing.Usage = vehicle.EngineUsage;
        (listing.Exterior, listing.Interior) = (vehicle.BodyColor, vehicle.InteriorColorAndMaterial);
        listing.Images = form.Media.Images.Select(i => new ListingImageDto { Path = i.Path }).ToList();
        listing.Videos = form.Media.Videos;
        listing.Auction.HasReservePrice = form.Preferences.HasReservePrice;
        listing.Auction.CurrencyCode = form.Preferences.CurrencyCode;
    }
}

/// <summary>An inquiry sent from the sell page's form, with the key of the draft it started.</summary>
public record SellInquiry(long Id, long? UserId, string GivenNames, string LastName, string Email, string Phone, string DraftKey, DateTime CreatedAt);
