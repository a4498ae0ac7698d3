// Stand-in backend: the sell-your-vehicle drafts (one per key, saved as the person types, editable until submitted), the
// inquiries of the sell page's form, and the submissions, kept as listings of their owner that are not public.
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
    public List<SubmissionDraft> Drafts { get; } = new();
    public List<SellInquiry> SellInquiries { get; } = new();

    /// <summary>The signed-in person's open draft, or a new one (with their contact details when signed in).</summary>
    public string GetOrCreateDraftKey(UserRecord? user, DateTime now)
    {
        lock (Sync)
        {
            if (user is not null && OpenDraftOf(user) is { } draft)
                return draft.Key;
            return AddDraft(user, user is null ? new SubmissionContactDto() : ContactOf(user.User), now).Key;
        }
    }

    /// <summary>The draft that the sell page's inquiry form starts: the person's open draft or a new one, with the form's contact.</summary>
    public string GetOrCreateDraftKey(UserRecord? user, SubmissionContactDto contact, DateTime now)
    {
        lock (Sync)
        {
            var draft = user is null ? null : OpenDraftOf(user);
            if (draft is null)
                return AddDraft(user, contact, now).Key;
            draft.Submission.Contact = contact;
            draft.Submission.ModifiedAt = now;
            return draft.Key;
        }
    }

    public Result<SubmissionDto> GetDraft(string key)
    {
        lock (Sync)
        {
            var draft = FindEditableDraft(key, out var error);
            return draft is null ? new(error!) : new(draft.Submission);
        }
    }

    public Result SaveDraft(UserRecord? user, SaveSubmissionDto dto, DateTime now)
    {
        lock (Sync)
        {
            var draft = FindEditableDraft(dto.SubmissionKey, out var error);
            if (draft is null)
                return error!;
            draft.OwnerUserId ??= user?.User.Id;
            draft.Submission = dto.Submission;
            draft.Submission.ModifiedAt = now;
            return Result.Empty;
        }
    }

    /// <summary>Saves the draft a last time and hands it in: it becomes a pending, unlisted listing of its owner.</summary>
    public Result Submit(UserRecord? user, SaveSubmissionDto dto, DateTime now)
    {
        lock (Sync)
        {
            var saved = SaveDraft(user, dto, now);
            if (saved.Exception is not null)
                return saved;
            var draft = Drafts.First(d => d.Key == dto.SubmissionKey);
            draft.IsSubmitted = true;
            Listings.Add(ToListing(draft));
            return Result.Empty;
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

    private SubmissionDraft? OpenDraftOf(UserRecord user) =>
        Drafts.LastOrDefault(d => d.OwnerUserId == user.User.Id && !d.IsSubmitted);

    private SubmissionDraft AddDraft(UserRecord? user, SubmissionContactDto contact, DateTime now)
    {
        var draft = new SubmissionDraft(Guid.NewGuid().ToString("N"))
        {
            OwnerUserId = user?.User.Id,
            // the usages are values the wizard's distance inputs edit in place
            Submission = new SubmissionDto { Contact = contact, Vehicle = { EngineUsage = new(), ActualUsage = new() }, ModifiedAt = now },
        };
        Drafts.Add(draft);
        return draft;
    }

    private SubmissionDraft? FindEditableDraft(string key, out Exception? error)
    {
        var draft = Drafts.FirstOrDefault(d => d.Key == key);
        error = draft is null ? new EntityNotFoundException() : draft.IsSubmitted ? new SubmissionNotEditableException() : null;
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

    private ListingDto ToListing(SubmissionDraft draft)
    {
        var submission = draft.Submission;
        var vehicle = submission.Vehicle;
        var title = $"{vehicle.Year} {vehicle.Make} {vehicle.Model}".Trim();
        return new ListingDto
        {
            Id = NextId(),
            OwnerUserProfileId = draft.OwnerUserId ?? 0,
            SubmissionKey = draft.Key,
            Submission = new ListingSubmissionDto { Status = ListingSubmissionStatus.Pending },
            Public = new ListingPublicDto
            {
                Title = title,
                Slug = Regex.Replace(title.ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-'),
                BrandName = vehicle.Make,
                ModelName = vehicle.Model,
                Year = int.TryParse(vehicle.Year, out var year) ? year : 0,
                IdentificationNumber = vehicle.VINOrChassisNo,
                LegalEntityType = submission.Contact?.LegalEntityType ?? default,
                Address = submission.Ownership?.ItemAddress ?? new(),
                Usage = vehicle.EngineUsage,
                Exterior = vehicle.BodyColor,
                Interior = vehicle.InteriorColorAndMaterial,
                Images = submission.Media.Images.Select(i => new ListingImageDto { Path = i.Path }).ToList(),
                Videos = submission.Media.Videos,
                IsUnlisted = true,
                Auction = new ListingAuctionDto
                {
                    Status = ListingAuctionStatus.Pending,
                    HasReservePrice = submission.Preferences.HasReservePrice,
                    CurrencyCode = submission.Preferences.CurrencyCode,
                    PreviewTime = DateTime.MaxValue,
                    StartTime = DateTime.MaxValue,
                    ActualEndTime = DateTime.MaxValue,
                    OriginalEndTime = DateTime.MaxValue,
                },
                Cache = { OwnerUsername = draft.OwnerUserId is { } id ? FindUser(id)?.User.Username ?? "" : "" },
            },
        };
    }
}

/// <summary>A sell-your-vehicle draft under its key; once submitted it can no longer be changed.</summary>
public class SubmissionDraft(string key)
{
    public string Key { get; } = key;
    public long? OwnerUserId { get; set; }
    public SubmissionDto Submission { get; set; } = new();
    public bool IsSubmitted { get; set; }
}

/// <summary>An inquiry sent from the sell page's form, with the key of the draft it started.</summary>
public record SellInquiry(long Id, long? UserId, string GivenNames, string LastName, string Email, string Phone, string DraftKey, DateTime CreatedAt);
