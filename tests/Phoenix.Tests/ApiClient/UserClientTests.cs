/*
 * Tests the user-side clients (block entries, user profiles, phone verification and
 * communications) against the in-process platform. Register is the shared setup that signs up a
 * profile with a fixed phone number. Tokens and codes are read out of Store to finish flows that
 * would otherwise arrive by e-mail or SMS. Checks cover case-insensitive matching of blocks,
 * e-mails and usernames, tokens that work only once, and errors reported by field code.
 */
using System.Text.Json;
using Phoenix.Api.Client.Clients;
using Phoenix.Base.Contracts.Enums;
using Phoenix.Base.Contracts.Models;
using Phoenix.Base.Contracts.Models.Change;
using Phoenix.Common.Dtos;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Contracts.UserProfile.Requests;
using Phoenix.Contracts.UserProfile.Responses;
using Phoenix.UserProfiles.Api.Contracts.Deprecated.Requests;
using Phoenix.UserProfiles.Api.Contracts.Models.Change;

namespace Phoenix.Tests.ApiClient;

public class UserClientTests : PlatformTest
{
    /// <summary>
    /// The phone test looks its code up under this number's ToString, so the registration and the
    /// code request must use this same value.
    /// </summary>
    private static readonly PhoneNumber AnnPhone = new(CountryCode.GBR) { Prefix = "+44", Number = "7700900123" };

    /// <summary>
    /// Signs up with password "pw", the username reused as first name, last name "Archer" and an
    /// empty Address, and returns the created profile.
    /// </summary>
    private async Task<UserProfileResponse> Register(string username, string email) =>
        (await Client<UserProfilesApiClient>().RegisterUserProfileAsync(new(username, "pw", username, "", "Archer", email, AnnPhone, "", new Address(), false))).Value;

    [Fact]
    public async Task Block_entries_decide_which_emails_and_usernames_are_allowed_until_deleted()
    {
        var blocks = Client<BlockEntriesApiClient>();
        var created = await blocks.CreateBlockEntryAsync(new() { Item = new BlockEntryChange { Pattern = "*@spam.example", ForEmails = true, IsEnabled = true } });
        await blocks.CreateBlockEntryAsync(new() { Item = new BlockEntryChange { Pattern = "admin*", ForUsernames = true, IsEnabled = true } });
        var id = created.Value.Item.Id;

        Assert.Equal("*@spam.example", (await blocks.GetBlockEntryAsync(id)).Value.Item.Pattern);
        Assert.Equal(id, Assert.Single((await blocks.FindBlockEntriesAsync(new() { Filters = [Is("ForEmails", true)] })).Value.Items).Id);
        Assert.False((await blocks.IsEmailAllowedAsync("Joe@SPAM.example")).Value);
        Assert.True((await blocks.IsEmailAllowedAsync("joe@example.com")).Value);
        Assert.False((await blocks.IsUsernameAllowedAsync("administrator")).Value);
        Assert.True((await blocks.IsUsernameAllowedAsync("ann")).Value);

        // Deleting the e-mail entry lets the same address through again and makes the entry answer
        // 404.
        Assert.False((await blocks.DeleteBlockEntryAsync(id)).IsError);
        Assert.True((await blocks.IsEmailAllowedAsync("joe@spam.example")).Value);
        Assert.Equal(404, (await blocks.GetBlockEntryAsync(id)).FirstError.NumericType);
    }

    [Fact]
    public async Task Profiles_are_registered_found_patched_and_deleted()
    {
        var users = Client<UserProfilesApiClient>();
        // This block is in place before any registration, so Joe's spam.example address is later
        // refused on Email.
        await Client<BlockEntriesApiClient>().CreateBlockEntryAsync(new() { Item = new BlockEntryChange { Pattern = "*@spam.example", ForEmails = true, IsEnabled = true } });
        var ann = await Register("ann", "ann@example.com");
        var bo = await Register("bob", "bob@example.com");

        // "ANN" collides with the existing "ann", so usernames compare case-insensitively and the
        // clash is a 400 on Username.
        var taken = await users.RegisterUserProfileAsync(new("ANN", "pw", "A", "", "B", "other@example.com", new(), "", new(), false));
        var blocked = await users.RegisterUserProfileAsync(new("joe", "pw", "J", "", "D", "joe@spam.example", new(), "", new(), false));
        Assert.Equal(("Username", 400), (taken.FirstError.Code, taken.FirstError.NumericType));
        Assert.Equal("Email", blocked.FirstError.Code);

        await users.PatchUserProfileAsync(ann.Id, new() { Bio = "Roadsters", Address = new AddressChange { CityName = "York" }, AvatarPath = "/a.png" });
        // The identity update sets the approval status, but its Bio of "ignored" does not replace
        // the patched "Roadsters".
        await users.UpdateIdentityVerificationAsync(ann.Id, new() { IDVApprovalStatus = IdentityApprovalStatus.Submitted, Bio = "ignored" });
        var profile = (await users.GetUserProfileAsync(ann.Id)).Value.Item;
        Assert.Equal(("Roadsters", "York", "/a.png", IdentityApprovalStatus.Submitted), (profile.Bio, profile.Address.CityName, profile.Avatar!.Path, profile.IDVApprovalStatus));

        // The lower-case phrase "roadster" finds Ann through her bio "Roadsters".
        Assert.Equal(ann.Id, Assert.Single((await users.FindUserProfilesAsync(new() { SearchPhrase = "roadster" })).Value.Items).Id);
        // Prefix "b" suggests only bob, basic profiles come back in the order of the ids asked
        // for, and the statistic counts 2 users with none verified.
        Assert.Equal("bob", Assert.Single((await users.GetAllUserMentionSuggestionsAsync("b", 5)).Value.UserMentionSuggestions).Username);
        Assert.Equal(["ann", "bob"], (await users.GetBasicUserProfilesAsync(new([ann.Id, bo.Id]))).Value.Items.Select(u => u.Username));
        Assert.Equal("2 users, 0 with a verified e-mail", (await users.GetUserStatisticsAsync()).Value.Statistic);

        await users.DeleteUserProfileAsync(bo.Id);
        Assert.Equal([ann.Id], (await users.GetAllUserProfilesAsync(0, 10)).Value.Select(u => u.Id));
        Assert.Equal(404, (await users.GetUserProfileAsync(bo.Id)).FirstError.NumericType);
    }

    [Fact]
    public async Task Email_verification_and_password_reset_go_through_a_token_used_once()
    {
        var users = Client<UserProfilesApiClient>();
        var ann = await Register("ann", "ann@example.com");

        // Sending verification puts exactly one token in Store.EmailTokens. A wrong token errors,
        // the real one verifies Ann, and a second use of it errors.
        await users.SendEmailVerificationAsync(new() { URL = "http://site/email-verification?token=", UserProfileId = ann.Id });
        var emailToken = Assert.Single(Store.EmailTokens.Keys);
        Assert.True((await users.VerifyEmailAsync("wrong")).IsError);
        Assert.False((await users.VerifyEmailAsync(emailToken)).IsError);
        Assert.True(Store.Users[ann.Id].IsEmailVerified);
        Assert.True((await users.VerifyEmailAsync(emailToken)).IsError);

        // The address is given in a different case and still finds Ann. The reset token left in
        // Store then sets her password to "n3w".
        await users.ForgotPasswordAsync(new() { URL = "http://site/?reset-password-token=", Email = "ANN@example.com" });
        var resetToken = Assert.Single(Store.PasswordTokens.Keys);
        Assert.False((await users.ResetPasswordAsync(new("127.0.0.1", DateTime.UtcNow, resetToken, "n3w"))).IsError);
        Assert.Equal("n3w", Store.Users[ann.Id].Password);

        // A non-empty reCAPTCHA token passes, while an empty one fails on Token.
        Assert.False((await users.ValidateReCaptchaAsync(new("token"))).IsError);
        Assert.Equal("Token", (await users.ValidateReCaptchaAsync(new(""))).FirstError.Code);
    }

    [Fact]
    public async Task Phone_codes_are_made_checked_and_recorded_and_messages_are_sent()
    {
        var verification = Client<PhoneVerificationApiClient>();
        var communications = Client<CommunicationsApiClient>();
        var ann = await Register("ann", "ann@example.com");

        await verification.GetPhoneVerificationCodeAsync(new(AnnPhone));
        var code = Store.PhoneCodes[AnnPhone.ToString()];
        // Builds a code that is sure to be wrong: "222222" when the real code is "111111", and
        // "111111" otherwise.
        Assert.Equal("Code", (await verification.VerifyPhoneNumberAsync(new(ann.Email, code == "111111" ? "222222" : "111111"))).FirstError.Code);
        Assert.False((await verification.VerifyPhoneNumberAsync(new(ann.Email, code))).IsError);
        Assert.True(Store.Users[ann.Id].IsPhoneVerified);

        // The SMS request recorded a send time, but no e-mail code was sent in this test, so the
        // Email type has none.
        Assert.NotNull((await communications.GetLastSendVerificationCodeAsync(new() { UserProfileId = ann.Id, Type = VerificationCodeType.SMS })).Value.Time);
        Assert.Null((await communications.GetLastSendVerificationCodeAsync(new() { UserProfileId = ann.Id, Type = VerificationCodeType.Email })).Value.Time);

        var email = new BidConfirmDto(ann.Email, "", "E-Type", 6250, CurrencyCode.USD, DateTime.UtcNow, "http://site/listing/1", "Ann", ann.Email);
        // E-mails are sent as a DTO type name plus its JSON. An unknown type name is rejected on
        // TypeName.
        Assert.False((await communications.SendEmailsAsync(new() { Entries = [new() { TypeName = nameof(BidConfirmDto), DataAsJSON = JsonSerializer.Serialize(email) }] })).IsError);
        Assert.Equal("TypeName", (await communications.SendEmailsAsync(new() { Entries = [new() { TypeName = "NoSuchDto", DataAsJSON = "{}" }] })).FirstError.Code);
        Assert.False((await communications.SendSmsAsync(new(SmsTypes.Bid, AnnPhone, new() { ["listing"] = "1" }))).IsError);
    }
}
