// Stand-in for the platform's user-profiles service (api/user-profiles, api/block-entries, api/phone-verification)
// and its communication service (api/communication). E-mails and text messages are written to the log, not sent;
// a reCAPTCHA token is taken as valid when it is not empty (Google's check can't be reached here).
using System.Text.Json;
using Phoenix.Base.Contracts.Enums;
using Phoenix.Common.Dtos.Abstract;
using Phoenix.Common.Types;
using Phoenix.Contracts.Communication.Request;
using Phoenix.Contracts.Communication.Response;
using Phoenix.Contracts.PhoneVerification.Requests;
using Phoenix.Contracts.UserProfile.Requests;
using Phoenix.Contracts.UserProfile.Responses;
using Phoenix.UserProfiles.Api.Contracts.Deprecated.Requests;
using Phoenix.UserProfiles.Api.Contracts.Models;
using Phoenix.UserProfiles.Api.Contracts.Request;
using Phoenix.UserProfiles.Api.Contracts.Responses;

namespace Phoenix.Platform.Api;

/// <summary>A user profile with what the service keeps beside the profile it hands out.</summary>
public class UserRecord : UserProfile
{
    public string Password { get; set; } = "";
    public string? MiddleName { get; set; }
    public bool IsSeller { get; set; }
}

public static class UserEndpoints
{
    private static readonly StringComparison NoCase = StringComparison.OrdinalIgnoreCase;

    public static void MapUserEndpoints(this WebApplication app)
    {
        var users = app.MapGroup("api/user-profiles");
        users.MapGet("{id:long}", (long id, Store s) =>
            s.Users.TryGetValue(id, out var user) ? Results.Ok(new GetUserProfileResponse { Item = user }) : Store.NotFound("User profile", id));
        users.MapGet("suggestions", (string mentionSearchTerm, int limit, Store s) => new GetAllUserMentionSuggestionsResponse(s.Users.Values
            .Where(u => u.Username.StartsWith(mentionSearchTerm, NoCase)).Take(limit)
            .Select(u => new UserMentionSuggestionDto { UserId = u.Id, Username = u.Username }).ToList()));
        users.MapGet("", (int? offset, int? limit, Store s) => s.Users.Values.Skip(offset ?? 0).Take(limit ?? 10).Select(ToResponse).ToList());
        users.MapGet("statistics", (Store s) => new GetUserStatisticsResponse
        {
            Statistic = $"{s.Users.Count} users, {s.Users.Values.Count(u => u.IsEmailVerified)} with a verified e-mail"
        });
        users.MapPost("find", (FindUserProfilesRequest r, Store s) => Store.Find<FindUserProfileResponse, UserProfile>(s.Users.Values, r));
        users.MapPost("", (RegisterUserProfileRequest r, Store s) =>
        {
            if (!s.IsAllowed(r.Email, true) || s.Users.Values.Any(u => u.Email.Equals(r.Email, NoCase)))
                return Store.Invalid(nameof(r.Email), "This e-mail can't be used");
            if (!s.IsAllowed(r.Username, false) || s.Users.Values.Any(u => u.Username.Equals(r.Username, NoCase)))
                return Store.Invalid(nameof(r.Username), "This username can't be used");
            var now = DateTime.UtcNow;
            var user = s.Users.Add(id => new UserRecord
            {
                Id = id, UserGuid = Guid.NewGuid(), ExternalId = Guid.NewGuid(), CreatedAt = now, ModifiedAt = now, LastActivityTime = now,
                Username = r.Username, Password = r.Password, GivenName = r.FirstName, MiddleName = r.MiddleName, LastName = r.LastName,
                Email = r.Email, Phone = r.Phone ?? new(), Address = r.Address ?? new(), IsSeller = r.IsSeller,
                Avatar = string.IsNullOrEmpty(r.AvatarPath) ? null : new FileReference { Path = r.AvatarPath },
            });
            return Results.Ok(ToResponse(user));
        });
        users.MapPost("forgot-password", (ForgotPasswordRequest r, Store s, ILogger<Store> log) =>
        {
            var user = s.Users.Values.FirstOrDefault(u => u.Email.Equals(r.Email, NoCase));
            if (user is not null)
                log.LogInformation("E-mail to {Email}, reset your password: {Link}", user.Email, r.URL + s.NewToken(s.PasswordTokens, user.Id));
            return Results.Ok();
        });
        users.MapPost("basic", (GetUserProfilesRequest r, Store s) => new GetBasicUserProfilesResponse(r.UserIds
            .Where(s.Users.ContainsKey).Select(id => s.Users[id])
            .Select(u => new BasicUserProfile
            {
                Id = u.Id, Email = u.Email, Phone = u.Phone, IsEmailVerified = u.IsEmailVerified, IsPhoneVerified = u.IsPhoneVerified,
                Username = u.Username, GivenName = u.GivenName, LastName = u.LastName,
            }).ToList()));
        users.MapPost("email", (SendEmailVerificationRequest r, Store s, ILogger<Store> log) =>
        {
            if (!s.Users.TryGetValue(r.UserProfileId, out var user))
                return Store.NotFound("User profile", r.UserProfileId);
            log.LogInformation("E-mail to {Email}, verify your e-mail: {Link}", user.Email, r.URL + s.NewToken(s.EmailTokens, user.Id));
            s.SentCodes.Add((user.Id, VerificationCodeType.Email, DateTime.UtcNow));
            return Results.Ok();
        });
        users.MapPost("validate-recaptcha", (ValidateReCaptchaRequest r) =>
            string.IsNullOrWhiteSpace(r.Token) ? Store.Invalid(nameof(r.Token), "The reCAPTCHA token is not valid") : Results.Ok());
        users.MapDelete("{id:long}", (long id, Store s) => s.Users.Remove(id) ? Results.NoContent() : Store.NotFound("User profile", id));
        users.MapPatch("{id:long}", (long id, PatchUserProfileRequest r, Store s) =>
        {
            if (!s.Users.TryGetValue(id, out var user))
                return Store.NotFound("User profile", id);
            Store.Mapper.ApplyChanges(user, r);
            if (r.AvatarPath is not null)
                user.Avatar = new FileReference { Path = r.AvatarPath };
            user.ModifiedAt = DateTime.UtcNow;
            return Results.NoContent();
        });
        users.MapPatch("reset-password", (ResetPasswordUserProfileRequest r, Store s) =>
        {
            if (s.UserOfToken(s.PasswordTokens, r.Token) is not { } id || !s.Users.TryGetValue(id, out var user))
                return Store.Invalid(nameof(r.Token), "The reset link is not valid");
            user.Password = r.Password;
            return Results.NoContent();
        });
        users.MapPatch("{id:long}/identity-verification", (long id, PatchUserProfileRequest r, Store s) =>
        {
            if (!s.Users.TryGetValue(id, out var user))
                return Store.NotFound("User profile", id);
            user.IDVApprovalStatus = r.IDVApprovalStatus ?? user.IDVApprovalStatus;
            return Results.NoContent();
        });
        users.MapPatch("email/validation", (string token, Store s) =>
        {
            if (s.UserOfToken(s.EmailTokens, token) is not { } id || !s.Users.TryGetValue(id, out var user))
                return Store.Invalid(nameof(token), "The verification link is not valid");
            user.IsEmailVerified = true;
            return Results.NoContent();
        });

        var blocks = app.MapGroup("api/block-entries");
        blocks.MapGet("{id:long}", (long id, Store s) =>
            s.BlockEntries.TryGetValue(id, out var entry) ? Results.Ok(new GetBlockEntryResponse { Item = entry }) : Store.NotFound("Block entry", id));
        blocks.MapPost("", (CreateBlockEntryRequest r, Store s) =>
            new GetBlockEntryResponse { Item = s.BlockEntries.Add(id => Store.Changed(new BlockEntry { Id = id }, r.Item)) });
        blocks.MapPost("find", (FindBlockEntriesRequest r, Store s) => Store.Find<FindBlockEntriesResponse, BlockEntry>(s.BlockEntries.Values, r));
        blocks.MapPost("is-email-allowed", (string? email, Store s) => s.IsAllowed(email, true));
        blocks.MapPost("is-username-allowed", (string? username, Store s) => s.IsAllowed(username, false));
        blocks.MapDelete("{id:long}", (long id, Store s) => s.BlockEntries.Remove(id) ? Results.NoContent() : Store.NotFound("Block entry", id));

        var phone = app.MapGroup("api/phone-verification");
        phone.MapPost("code", (SendVerificationCodeRequest r, Store s, ILogger<Store> log) =>
        {
            var code = Random.Shared.Next(100000, 1000000).ToString();
            s.PhoneCodes[r.Phone.ToString()] = code;
            foreach (var user in s.Users.Values.Where(u => u.Phone.ToString() == r.Phone.ToString()))
                s.SentCodes.Add((user.Id, VerificationCodeType.SMS, DateTime.UtcNow));
            log.LogInformation("Text message to {Phone}: your verification code is {Code}", r.Phone, code);
            return Results.Ok();
        });
        phone.MapPost("verify", (SendVerifyRequest r, Store s) =>
        {
            var user = s.Users.Values.FirstOrDefault(u => u.Email.Equals(r.Email, NoCase));
            if (user is null || !s.PhoneCodes.TryGetValue(user.Phone.ToString(), out var code) || code != r.Code)
                return Store.Invalid(nameof(r.Code), "The verification code is not valid");
            s.PhoneCodes.Remove(user.Phone.ToString());
            user.IsPhoneVerified = true;
            return Results.Ok();
        });

        var communication = app.MapGroup("api/communication");
        communication.MapPost("code", (GetLastSendVerificationCodeRequest r, Store s) => new GetLastSendVerificationCodeResponse
        {
            Time = s.SentCodes.Where(c => c.UserProfileId == r.UserProfileId && c.Type == r.Type).Select(c => (DateTime?)c.Time).LastOrDefault()
        });
        communication.MapPost("email/batch", (SendEmailsRequest r, ILogger<Store> log) =>
        {
            var templates = BaseTemplateModelDto.GetEmailObjTypes();
            if (r.Entries.FirstOrDefault(e => !templates.ContainsKey(e.TypeName)) is { } unknown)
                return Store.Invalid(nameof(unknown.TypeName), $"{unknown.TypeName} is not an e-mail template");
            foreach (var email in r.Entries.Select(e => (BaseTemplateModelDto)JsonSerializer.Deserialize(e.DataAsJSON, templates[e.TypeName])!))
                log.LogInformation("E-mail {Template} to {To}: {Subject}", email.TemplateName, email.To, email.EmailSubject);
            return Results.Ok();
        });
        communication.MapPost("sms", (SendSmsRequest r, ILogger<Store> log) =>
        {
            log.LogInformation("Text message ({Type}) to {Phone}: {Content}", r.SmsType, r.PhoneNumber, string.Join(", ", r.Content.Select(c => $"{c.Key}={c.Value}")));
            return Results.Ok();
        });
    }

    private static UserProfileResponse ToResponse(UserRecord u) => new(u.Id, u.Username, u.GivenName, u.MiddleName, u.LastName, u.Email,
        u.IsEmailVerified, u.Phone, u.IsPhoneVerified, u.Avatar?.Path, u.Address, u.IsSeller, DateOnly.FromDateTime(u.CreatedAt),
        u.LastActivityTime, u.Bio, u.HasCommentBan, u.HasBiddingBan, u.HasBan, u.ExternalId, u.UserGuid, u.IDVApprovalStatus,
        u.CompanyName, u.PointOfContact, u.Notes, u.HoldOptional);
}
