/*
 * Exercises selling a vehicle through bUnit pages backed by the test store: the inquiry form, the
 * step wizard that edits a draft, and the short form. Drafts are held in Store.SubmissionForms
 * under a key. Tests create one with GetOrCreateDraftKey and open the page at an address carrying
 * ?key=. They then check both the rendered inputs and the stored draft. JS interop is simulated by
 * reading the calls recorded in bUnit's JSInterop and invoking the .NET callbacks passed in them.
 * Disposing a page and rendering it again models a reload.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Components.Files;
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Frontend.Pages;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Tests.Site;

/// <summary>Sell your vehicle: the sell page's inquiry form, the steps wizard on a draft, the short form.</summary>
public class SellYourVehicleTests : SiteTest
{
    /// <summary>
    /// Upper bound for each asynchronous wait in these tests.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    /// <summary>
    /// Signs in user 1, the owner of the drafts OpenWizard prepares.
    /// </summary>
    private async Task SignInAsAnnAsync() => Assert.Null((await Services.GetRequiredService<UserService>()
        .SignInAsync(new SignInDto { Email = "ann@example.com", Password = "Bidder123!" })).Exception);

    /// <summary>The wizard on a draft of the person (ann), at the given step with the vehicle named, as the address /sell-your-vehicle/steps?key= opens it.</summary>
    private IRenderedComponent<SellYourCarStepsPage> OpenWizard(int step, out string key)
    {
        // User 1's draft is used, so a test that signs in as that user has the submission
        // attributed to them.
        var ann = Store.FindUser(1)!;
        // The key names the draft in Store.SubmissionForms and is placed in the address below.
        key = Store.GetOrCreateDraftKey(ann, DateTime.UtcNow);
        var draft = Store.GetDraft(key).Value;
        // Step, vehicle and address are set before the page renders, so it opens at that step with
        // a vehicle already named.
        draft.Step = step;
        (draft.Vehicle.Year, draft.Vehicle.YearOnTitle, draft.Vehicle.Make, draft.Vehicle.Model) = ("1996", "1996", "Porsche", "911 Turbo");
        draft.Contact!.Address.StateName = "West Yorkshire";
        // The page reads its key from the current address, so the navigation must come before
        // Render.
        Navigation.NavigateTo("/sell-your-vehicle/steps?key=" + key);
        return Render<SellYourCarStepsPage>();
    }

    /// <summary>
    /// Reads the stored draft straight from the store, bypassing the page, to check what was saved.
    /// </summary>
    private SubmissionDto DraftIn(string key) => Store.SubmissionForms[key];

    [Fact]
    public void The_inquiry_form_refuses_an_invalid_email_then_sends_the_inquiry_with_a_new_draft_for_the_vehicle_details()
    {
        var page = Render<SellYourCarPage>();
        // Inputs in order: given names, last name, email, phone, matching the inquiry fields
        // asserted later.
        var inputs = page.FindAll(".form-box input");
        inputs[0].Input("Eve");
        inputs[1].Input("Example");
        // An address with no top-level domain, which the form rejects.
        inputs[2].Input("eve@example");
        inputs[3].Input("2025550143");

        page.FindAll("button").Single(b => b.TextContent == "Submit Inquiry").Click();
        page.WaitForAssertion(() => Assert.Contains("Not a valid email.", page.Find(".form-box").TextContent));
        // A validation failure stores nothing, neither an inquiry nor a draft.
        Assert.Empty(Store.SellInquiries);
        Assert.Empty(Store.SubmissionForms);

        // Inputs are looked up again after the re-render instead of reusing the earlier list.
        page.FindAll(".form-box input")[2].Input("eve@example.com");
        page.FindAll("button").Single(b => b.TextContent == "Submit Inquiry").Click();
        page.WaitForAssertion(() => Assert.Contains("Thank you for your inquiry", page.Markup), Wait);
        // Single fails unless the inquiry created exactly one draft.
        var (key, draft) = Store.SubmissionForms.Single();
        var inquiry = Store.SellInquiries.Single();
        // The typed digits are stored with "+1 " in front of them, and the inquiry links to its
        // draft by the key.
        Assert.Equal(("Eve", "Example", "eve@example.com", "+1 2025550143", key),
            (inquiry.GivenNames, inquiry.LastName, inquiry.Email, inquiry.Phone, inquiry.DraftKey));
        Assert.Equal("eve@example.com", draft.Contact!.Email);

        page.FindAll("button").Single(b => b.TextContent == "Add vehicle details").Click();
        // The follow-up button leads to the short form at /sell with the same draft key.
        page.WaitForAssertion(() => Assert.EndsWith("/sell?key=" + key, Navigation.Uri));
    }

    [Fact]
    public async Task The_wizard_without_a_key_creates_the_persons_draft_with_their_contact_details_and_a_phone_added_later_shows_in_it()
    {
        var users = Services.GetRequiredService<UserService>();
        Assert.Null((await users.SignInAsync(new SignInDto { Email = "cy@example.com", Password = "Newbie123!" })).Exception); // no phone yet
        // With no key in the address, the page creates a draft for the signed-in user and rewrites
        // the address to include its key.
        Navigation.NavigateTo("/sell-your-vehicle/steps");
        var page = Render<SellYourCarStepsPage>();

        page.WaitForAssertion(() => Assert.EndsWith("/sell-your-vehicle/steps?key=" + Store.SubmissionForms.Single().Key, Navigation.Uri), Wait);
        var (key, draft) = Store.SubmissionForms.Single();
        // User 3 is the one signed in here, and the draft also exists as a listing with Draft
        // status.
        Assert.Equal(ListingSubmissionStatus.Draft, Store.Listings.Single(l => l.SubmissionKey == key && l.OwnerUserProfileId == 3).Submission.Status);
        // The contact details come from the profile, with the phone number still empty.
        Assert.Equal(("cy@example.com", ""), (draft.Contact!.Email, draft.Contact.Phone.Number));
        page.WaitForAssertion(() => Assert.Equal("cy@example.com", page.Find("[data-testid=email-input] input").GetAttribute("value")), Wait);

        // the phone is added on the profile, then the draft is opened again
        Assert.Null((await users.ChangePhoneNumberAsync(new UserDto { Phone = new() { CountryCode = CountryCode.ARE, Prefix = "+971", Number = "501234567" } })).Exception);
        // Disposing and rendering again models a reload; the address still carries the key.
        page.Dispose();
        var reopened = Render<SellYourCarStepsPage>();

        reopened.WaitForAssertion(() => Assert.Equal("501234567", reopened.Find("[data-testid=phone-number-input] input").GetAttribute("value")), Wait);
        // The phone's ToString joins prefix and number: "+971" and "501234567" give
        // "+971501234567".
        reopened.WaitForAssertion(() => Assert.Equal("+971501234567", Store.SubmissionForms[key].Contact!.Phone.ToString()), Wait); // the draft holds it
    }

    [Fact]
    public void What_the_person_types_is_saved_and_a_reload_shows_it_again()
    {
        var page = OpenWizard(3, out var key); // "Further Detail"
        // WaitForElement holds until this step's input has rendered, then text is typed into it.
        page.WaitForElement("[data-testid=body-color-input] input").Input("Guards Red");

        // Saving follows typing with no submit click; the indicator shows when it has finished.
        page.WaitForAssertion(() => Assert.Equal("Draft saved", page.Find("[data-testid=auto-save-indicator]").TextContent), Wait);
        Assert.Equal("Guards Red", DraftIn(key).Vehicle.BodyColor);

        page.Dispose();
        var reloaded = Render<SellYourCarStepsPage>();
        reloaded.WaitForAssertion(() => Assert.Equal("Guards Red", reloaded.Find("[data-testid=body-color-input] input").GetAttribute("value")), Wait);
    }

    [Fact]
    public async Task A_photo_goes_to_the_upload_URL_the_draft_gets_and_is_served_back_and_kept_in_the_draft()
    {
        var page = OpenWizard(4, out var key);
        // On render the file area subscribes to JS change events, passing its
        // DotNetObjectReference as the first argument of that call.
        page.WaitForAssertion(() => Assert.NotEmpty(JSInterop.Invocations["Interop.Files.SubscribeChangeEvent"]), Wait);
        var area = (DotNetObjectReference<FileArea>)JSInterop.Invocations["Interop.Files.SubscribeChangeEvent"]
            .Last().Arguments[0]!;

        // Calls the handler that JS would call when a file is picked; only a description of a
        // 3-byte PNG passes here, no file content.
        await page.InvokeAsync(() => area.Value.HandleChange([new DOMFile { RefId = 1, Name = "front view.png", ContentType = "image/png", Size = 3 }]));

        page.WaitForAssertion(() => Assert.Single(JSInterop.Invocations["Interop.Files.UploadFile"]), Wait);
        var upload = JSInterop.Invocations["Interop.Files.UploadFile"].Single();
        // Argument 1 of UploadFile is the upload URL and argument 3 the content type; argument 0
        // is the FileUpload callback object.
        var (uploadUrl, contentType) = ((string)upload.Arguments[1]!, (string)upload.Arguments[3]!);
        Assert.Equal("image/png", contentType);
        page.WaitForAssertion(() => Assert.StartsWith("front view.png", page.Find("[data-testid=vehicle-photos] .file-upload-view").TextContent), Wait);
        // The test performs the PUT itself, with the 3 bytes declared above.
        var sent = await Http.PutAsync(uploadUrl, new ByteArrayContent([1, 2, 3]));
        Assert.True(sent.IsSuccessStatusCode);
        var fileUpload = (DotNetObjectReference<FileUpload>)upload.Arguments[0]!;
        // Reports status 200 to the component in place of JS after the upload; only after this
        // does the draft hold the image.
        await page.InvokeAsync(() => fileUpload.Value.HandleSuccess(200));

        page.WaitForAssertion(() => Assert.Single(page.FindAll("[data-testid=vehicle-photos] [data-testid=upload-item]")), Wait);
        page.WaitForAssertion(() => Assert.Equal(fileUpload.Value.Url, DraftIn(key).Media.Images.Single().Path), Wait);
        // Uploaded files are stored under a path that contains the draft's key.
        Assert.StartsWith($"uploads/submissions/{key}/", fileUpload.Value.Url);
        // The same URL serves back exactly the bytes sent.
        Assert.Equal(new byte[] { 1, 2, 3 }, await Http.GetByteArrayAsync(fileUpload.Value.Url));
    }

    [Fact]
    public async Task Submitting_shows_the_thanks_and_keeps_the_submission_as_the_persons_pending_listing_no_longer_editable()
    {
        // Signing in first makes user 1 the owner of the submitted listing.
        await SignInAsAnnAsync();
        var page = OpenWizard(4, out var key);

        page.WaitForElement("[data-testid=submit-application-button]").Click();

        page.WaitForElement("[data-testid=congratulations]", Wait);
        var listing = Store.Listings.Single(l => l.SubmissionKey == key);
        // The title is year, make and model from OpenWizard: "1996", "Porsche", "911 Turbo".
        Assert.Equal((1L, ListingSubmissionStatus.Pending, "1996 Porsche 911 Turbo"), (listing.OwnerUserProfileId, listing.Submission.Status, listing.Public.Title));
        // A pending submission is not publicly visible at the current time.
        Assert.False(BackendStore.IsVisible(listing, DateTime.UtcNow));

        page.Dispose();
        var again = Render<SellYourCarStepsPage>();
        // A submitted draft no longer opens in the wizard; the page navigates to
        // /sell-your-vehicle.
        again.WaitForAssertion(() => Assert.EndsWith("/sell-your-vehicle", Navigation.Uri), Wait);
    }

    [Fact]
    public void The_short_form_sends_the_inquirys_draft_with_the_vehicle()
    {
        // A draft with no user (null) but with contact details, like one the inquiry form creates.
        var key = Store.GetOrCreateDraftKey(null, new SubmissionContactDto
        {
            GivenNames = "Eve", LastName = "Example", Email = "eve@example.com", Phone = { Prefix = "+1", Number = "2025550143" },
        }, DateTime.UtcNow);
        Navigation.NavigateTo("/sell?key=" + key);
        var page = Render<SellYourCarShortFormPage>();

        page.WaitForElement("[data-testid=submit-application-button]").Click(); // the vehicle missing: back to the form's top
        // The scroll call's first argument is an ElementReference; a non-null Id shows it points
        // at a rendered element.
        page.WaitForAssertion(() => Assert.NotNull(((ElementReference)JSInterop.Invocations["Interop.Element.ScrollTo"].Single().Arguments[0]!).Id), Wait);

        page.WaitForElement("[data-testid=vehicle-make-input-short] input").Input("Jaguar");
        page.Find("[data-testid=vehicle-model-input-short] input").Input("E-Type");
        page.Find("[data-testid=vehicle-year-input-short] input").Input("1965");
        page.Find("[data-testid=submit-application-button]").Click();

        page.WaitForElement("[data-testid=congratulations]", Wait);
        var listing = Store.Listings.Single(l => l.SubmissionKey == key);
        // The title is formed from year, make and model: "1965", "Jaguar", "E-Type".
        Assert.Equal(("1965 Jaguar E-Type", ListingSubmissionStatus.Pending), (listing.Public.Title, listing.Submission.Status));
        Assert.Equal("eve@example.com", DraftIn(key).Contact!.Email);
    }

}
