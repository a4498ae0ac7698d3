/*
 * Tests MyProfilePage's sections: saving the profile, account and bidding details, uploading an
 * avatar, managing payment cards and verifying an ID. Sign-in goes straight through UserService,
 * not the UI, and the signed-in account is user 3 in the Store. The browser's part is played by
 * calling the components' handlers and setting up JS interop results, with HTTP requests to the
 * test server where the browser would send them. Dialogs render in a separately rendered
 * DialogOutlet, so dialog steps are found and waited for there.
 */
using System.Net.Http.Json;
using Bunit;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Components.Files;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Frontend.Services;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Frontend.Pages;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Stripe;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Tests.Site;

/// <summary>My profile: the profile fields, payment cards and ID verification.</summary>
public class MyProfileTests : SiteTest
{
    /// <summary>
    /// The timeout shared by every wait in these tests.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private UserService Users => Services.GetRequiredService<UserService>();

    /// <summary>
    /// Signing in through the service before rendering makes the page open for the signed-in user;
    /// a sign-in error fails the test at once.
    /// </summary>
    private async Task SignInAsync(string email, string password) =>
        Assert.Null((await Users.SignInAsync(new SignInDto { Email = email, Password = password })).Exception);

    /// <summary>
    /// Alerts are read from AlertService, where the form's messages go.
    /// </summary>
    private bool Alerted(string message) => Services.GetRequiredService<AlertService>().Alerts.Any(a => a.Message == message);

    [Fact]
    public async Task The_profile_fields_are_saved_and_a_taken_username_is_refused()
    {
        // A second user already holding "dee_dawson", so choosing that username must collide.
        Store.AddUser(new SignUpDto { Email = "dee@example.com", Username = "dee_dawson", Password = "Dawson#2026" });
        await SignInAsync("cy@example.com", "Newbie123!");
        var page = Render<MyProfilePage>();
        void SaveProfile() => page.Find("[data-testid=my-profile-save-changes-button]").Click();

        page.Find(".input-wrapper.label button").Click(); // the username's "Change"
        page.Find(".input-wrapper.label input").Input("dee_dawson");
        SaveProfile();
        // The first save only marks the field as failed.
        page.WaitForAssertion(() => page.Find(".input-wrapper.label .input-content.failed"), Wait);
        SaveProfile(); // the second time the form says why
        page.WaitForAssertion(() => Assert.True(Alerted("Username is already taken. Please enter another one.")), Wait);

        page.Find(".input-wrapper.label input").Input("cy_carter");
        page.Find("[data-testid=bio-input] textarea").Input("Looking for a first classic.");
        SaveProfile();
        // A section's save button turns to "Changes saved" on success.
        page.WaitForAssertion(() => Assert.Equal("Changes saved", page.Find("[data-testid=my-profile-save-changes-button]").TextContent.Trim()), Wait);

        // Each section has its own save button and is saved on its own.
        page.Find("[data-testid=given-names-input] input").Input("Cyrus");
        page.Find("[data-testid=my-account-save-changes-button]").Click();
        page.WaitForAssertion(() => Assert.Equal("Changes saved", page.Find("[data-testid=my-account-save-changes-button]").TextContent.Trim()), Wait);

        page.Find("[data-testid=address-input] input").Input("12 Palm Road");
        page.Find("[data-testid=postal-input] input").Input("00000");
        page.Find("[data-testid=my-bidding-details-save-changes-button]").Click();
        page.WaitForAssertion(() => Assert.Equal("Changes saved", page.Find("[data-testid=my-bidding-details-save-changes-button]").TextContent.Trim()), Wait);

        // Profile id 3 is the signed-in account.
        var user = Store.FindUser(3)!.User;
        Assert.Equal(("cy_carter", "Looking for a first classic.", "Cyrus", "Carter"), (user.Username, user.Bio, user.GivenNames, user.LastName));
        // The city is not typed here; the saved address still carries "Dubai".
        Assert.Equal(("12 Palm Road", "Dubai", "00000"), (user.Address!.Line1, user.Address.CityName, user.Address.PostalCode));
        // The other user's username is left untouched.
        Assert.Equal("dee_dawson", Store.FindUser("dee@example.com")!.User.Username);
    }

    [Fact]
    public async Task The_avatar_goes_to_the_upload_URL_the_backend_gives_and_is_saved_with_the_profile()
    {
        await SignInAsync("cy@example.com", "Newbie123!");
        var page = Render<MyProfilePage>();
        // FileArea.HandleChange is called as if the browser had reported a picked file; RefId
        // names that file to the JavaScript side.
        await page.InvokeAsync(() => page.FindComponent<FileArea>().Instance.HandleChange(
            new List<DOMFile> { new() { RefId = 1, Name = "me.png", ContentType = "image/png", Size = 8 } }));

        // the browser sends the picture to the URL the backend gave (Interop.Files.UploadFile) and tells how that went
        for (var end = DateTime.UtcNow + Wait; !JSInterop.Invocations["Interop.Files.UploadFile"].Any() && DateTime.UtcNow < end;)
            await Task.Delay(100);
        // The call's first argument is a DotNetObjectReference to the FileUpload and its second
        // the upload URL.
        var sending = JSInterop.Invocations["Interop.Files.UploadFile"].Single();
        var upload = ((DotNetObjectReference<FileUpload>)sending.Arguments[0]!).Value;
        var picture = Convert.FromHexString("89504E470D0A1A0A");
        // The bytes are PUT to that URL, as the browser would send them.
        Assert.True((await Http.PutAsync((string)sending.Arguments[1]!, new ByteArrayContent(picture))).IsSuccessStatusCode);
        // HandleSuccess(200) reports the finished upload back to the component.
        await page.InvokeAsync(() => upload.HandleSuccess(200));

        page.Find("[data-testid=my-profile-save-changes-button]").Click();
        page.WaitForAssertion(() => Assert.Equal("Changes saved", page.Find("[data-testid=my-profile-save-changes-button]").TextContent.Trim()), Wait);
        // Saving the profile stores the upload's Url as the profile photo.
        Assert.Equal(upload.Url, Store.FindUser(3)!.User.ProfilePhoto);
        // The upload path is keyed by the user's id, 3.
        Assert.StartsWith("uploads/profiles/3/", upload.Url);
        // the page shows the picture from where the stand-in serves it back
        Assert.Equal(picture, await Http.GetByteArrayAsync(page.Find("[data-testid=profile-image] img").GetAttribute("src")));
    }

    [Fact]
    public async Task Two_cards_are_added_the_second_made_default_and_the_first_removed()
    {
        await SignInAsync("cy@example.com", "Newbie123!");
        // Dialogs render in the outlet, not in the page, so it is rendered first and searched
        // separately.
        var dialogs = Render<DialogOutlet>();
        var page = Render<MyProfilePage>();

        // the Stripe.js stand-in's tokens for 4242 4242 4242 4242, 04/30 and 5555 5555 5555 4444, 11/31
        AddCard(dialogs, page.WaitForElement("[data-testid=add-card-button]", Wait), "tok_visa_4242_04_2030");
        page.WaitForAssertion(() => Assert.Single(page.FindAll("[data-testid=card-item]")), Wait);
        // Once one card exists, the next is added through a different button.
        AddCard(dialogs, page.Find("[data-testid=add-bidding-source]"), "tok_mastercard_4444_11_2031");
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("[data-testid=card-item]").Count), Wait);
        // The first card added is the default.
        Assert.Contains("Default", page.FindAll("[data-testid=card-item]")[0].TextContent);

        // The default then moves to the second card item.
        page.Find("[data-testid=card-item] [data-testid=make-card-default-button]").Click();
        dialogs.WaitForElement("[data-testid=make-card-default-dialog] [data-testid=make-card-default-button]", Wait).Click();
        page.WaitForAssertion(() => Assert.Contains("Default", page.FindAll("[data-testid=card-item]")[1].TextContent), Wait);

        page.Find("[data-testid=card-item] [data-testid=remove-card-button]").Click(); // only the card that is not the default offers it
        dialogs.WaitForElement("[data-testid=remove-card-dialog] [data-testid=remove-card-button]", Wait).Click();
        // The exact text: masked last digits, expiry and "Default", with no spaces between them.
        page.WaitForAssertion(() => Assert.Equal("•••• 444411/2031Default", page.Find("[data-testid=card-item]").TextContent), Wait);

        var card = Assert.Single(Store.CardsOf(3));
        Assert.Equal(("mastercard", "4444", true), (card.Brand, card.LastFourDigits, card.IsDefault));
        // With one default card left, the user still counts as having a valid card.
        Assert.True(Store.FindUser(3)!.User.HasValidCard);
    }

    private void AddCard(IRenderedComponent<DialogOutlet> dialogs, AngleSharp.Dom.IElement open, string token)
    {
        // CreateToken is set up to return this token for any arguments.
        JSInterop.Setup<StripeTokenDto>("Interop.Stripe.CreateToken", _ => true).SetResult(new StripeTokenDto { Token = token });
        open.Click();
        dialogs.WaitForElement("[data-testid=add-card-dialog] [data-testid=name-on-card-input] input", Wait).Input("Cy Carter");
        foreach (var field in dialogs.FindComponents<StripeInput>()) // the Stripe elements report each field complete
            dialogs.InvokeAsync(() => field.Instance.HandleStripeChange(new StripeChangeEvent { Complete = true }));
        dialogs.Find("[data-testid=dialog-add-card-button]").Click();
        // The dialog closes once the card is saved.
        dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll("[data-testid=add-card-dialog]")), Wait);
    }

    [Fact]
    public async Task ID_verification_opens_a_Yoti_session_whose_review_reaches_the_page()
    {
        // Cookies are shared with the hub before signing in, so the status change later pushed
        // over the hub reaches this session.
        ShareCookiesWithHub();
        await SignInWithHubAsync("cy@example.com", "Newbie123!");
        var statuses = new List<IDVApprovalStatus>();
        // Each status change is recorded under a lock, since it may be raised off the test's
        // thread.
        Services.GetRequiredService<IdentityVerificationService>().OnIdentityStatusChange += status => { lock (statuses) statuses.Add(status); };
        var window = (DOMWindowService)Services.GetRequiredService<IDOMWindowService>();
        var dialogs = Render<DialogOutlet>();
        var page = Render<MyProfilePage>();

        page.Find("[data-testid=verify-id-button]").Click();
        var url = "";
        // The iframe's src carries the session's id and token in its query string; the assignment
        // keeps the last value read.
        dialogs.WaitForAssertion(() => Assert.StartsWith("/third-party/yoti.html?", url = dialogs.Find("[data-testid=add-id-dialog] iframe").GetAttribute("src")), Wait);
        // ParseQuery reads the part of the URL from '?' on.
        var session = QueryHelpers.ParseQuery(url[url.IndexOf('?')..]);

        // a message from any origin but Yoti's is not taken for Yoti's
        await dialogs.InvokeAsync(() => window.HandleMessage(Origin.GetLeftPart(UriPartial.Authority), """{"eventType":"SUCCESS"}"""));
        // The iframe is still open after the foreign message.
        Assert.NotEmpty(dialogs.FindAll("iframe"));

        // what the Yoti page does: it sends the document shown to its session, then tells the site
        var sent = await Http.PostAsJsonAsync($"/third-party/yoti/sessions/{session["sessionID"]}/documents?sessionToken={session["sessionToken"]}",
            new { DocumentType = "PASSPORT", ExpiryDate = "2031-06-30" });
        Assert.True(sent.IsSuccessStatusCode);
        // A SUCCESS message from Yoti's origin closes the dialog.
        await dialogs.InvokeAsync(() => window.HandleMessage("https://api.yoti.com", """{"eventType":"SUCCESS"}"""));
        dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll("iframe")), Wait);
        // Sending the document puts the user in Submitted.
        Assert.Equal(IDVApprovalStatus.Submitted, Store.FindUser(3)!.User.IdvApprovalStatus);

        // the review's result reaches the person's page
        for (var end = DateTime.UtcNow + Wait; Users.User!.IdvApprovalStatus != IDVApprovalStatus.Approved && DateTime.UtcNow < end;)
            await Task.Delay(100);
        // Both changes arrive, in order: Submitted, then Approved.
        Assert.Equal(new[] { IDVApprovalStatus.Submitted, IDVApprovalStatus.Approved }, statuses);
        // Rendered by hand, because the change did not arrive through the renderer.
        page.Render();
        Assert.Equal("ID verified", page.Find("[data-testid=verify-id-button]").TextContent.Trim());
    }
}
