/*
 * Tests how UserService decides who may bid. Each test takes the service from the shared test
 * base, signs in seeded accounts and checks IsVerifiedBidder against the signed-in user. The first
 * test then rewrites that user in ApplicationState case by case. The second test pushes an
 * OnUserReceived update and waits for the service's OnUpdate event before checking the merged
 * user.
 */
using System.Text.Json;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Tests.SiteServices;

public class UserServiceTests : ServiceTest
{
    [Fact]
    public async Task Only_a_signed_in_user_with_verified_email_card_and_address_is_a_verified_bidder()
    {
        var users = Get<UserService>();
        Assert.False(users.IsVerifiedBidder()); // signed out

        await SignInAsync(users, "cy@example.com", "Newbie123!");
        Assert.False(users.IsVerifiedBidder());
        await SignInAsync(users, "bo@example.com", "Seller123!"); // e-mail verified, no card
        Assert.False(users.IsVerifiedBidder());
        await SignInAsync(users, "ann@example.com", "Bidder123!");
        Assert.True(users.IsVerifiedBidder());

        var state = Get<ApplicationState>(); // the signed-in user the service reads
        // The JSON snapshot of the verified user is the baseline that every table case starts
        // from.
        var ann = JsonSerializer.Serialize(state.User);
        var cases = new (string Case, Action<UserDto> Change, bool Verified)[]
        {
            ("e-mail not verified", u => u.IsEmailAddressVerified = false, false),
            ("no card", u => u.HasValidCard = false, false),
            ("no card but VIP", u => (u.HasValidCard, u.IsVIP) = (false, true), true),
            ("no street", u => u.Address!.Line1 = " ", false),
            ("no city", u => u.Address!.CityName = "", false),
            ("no postal code", u => u.Address!.PostalCode = "", false),
            ("unknown country", u => u.Address!.CountryCode = CountryCode.Unknown, false),
            ("US without a state", u => (u.Address!.CountryCode, u.Address.StateName) = (CountryCode.UnitedStates, ""), false),
            ("US with a state", u => u.Address!.CountryCode = CountryCode.UnitedStates, true),
            ("no address", u => u.Address = null, false),
            ("hold optional: no card, no address", u => (u.HasValidCard, u.HoldOptional, u.Address) = (false, true, null), true),
        };
        // The case name is the assertion message, so a failure names the rule that broke.
        foreach (var (name, change, verified) in cases)
        {
            // Deserializing afresh gives each case its own Address object; a shared copy would
            // carry one case's blanked street or city into the next.
            state.User = JsonSerializer.Deserialize<UserDto>(ann);
            change(state.User!);
            Assert.True(users.IsVerifiedBidder() == verified, name);
        }
    }

    [Fact]
    public async Task A_pushed_user_update_applies_at_once_and_a_total_ban_bans_bidding()
    {
        var users = Get<UserService>();
        var updates = 0;
        // The counter lets the push wait end as soon as the service has applied the update.
        users.OnUpdate += () => updates++;
        await SignInAsync(users, "ann@example.com", "Bidder123!");

        // Clearing e-mail verification should fail the bidder check, and HasBan should set both
        // the bid and the comment ban asserted below.
        await PushUntilAsync("OnUserReceived", new UserUpdate { IsEmailVerified = false, HasBan = true, IDVApprovalStatus = IDVApprovalStatus.Rejected },
            () => updates > 0);

        Assert.False(users.IsVerifiedBidder());
        Assert.True(users.User!.HasBidBan);
        Assert.True(users.User.HasCommentBan);
        Assert.Equal(IDVApprovalStatus.Rejected, users.User.IdvApprovalStatus);
    }

    /// <summary>
    /// A failed sign-in stops the test here rather than at a later, less telling verification
    /// assertion.
    /// </summary>
    private static async Task SignInAsync(UserService users, string email, string password) =>
        Assert.Null((await users.SignInAsync(new SignInDto { Email = email, Password = password })).Exception);
}
