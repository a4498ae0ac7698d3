/*
 * Renders static information pages, the contact form and the newsletter components of the site. It
 * checks them against the test backend's Store, the JS interop calls recorded by bUnit and the
 * alerts service. The contact and newsletter tests first submit invalid input and check that
 * nothing reaches the Store, then submit valid input and wait for exactly one stored record. The
 * pop-up test reads what the service saved to local storage and feeds it back through a new
 * service scope. A pop-up not shown after a fixed wait counts as success.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Frontend.Services;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Components;
using Phoenix.Website.Frontend.Components.Forms;
using Phoenix.Website.Frontend.Components.HowItWorkPageTabs;
using Phoenix.Website.Frontend.Pages;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Storage;
using Phoenix.Website.Shared;

namespace Phoenix.Tests.Site;

public class InfoPageTests : SiteTest
{
    [Fact]
    public void The_team_and_press_pages_show_the_team_members_and_press_sections_of_the_application_state()
    {
        var team = Render<TeamPage>();
        // One .member element is expected per team member in the Store, each showing given and
        // family names.
        Assert.Equal(Store.TeamMembers.Count, team.FindAll(".member").Count);
        foreach (var member in Store.TeamMembers)
            Assert.Contains($"{member.GivenNames} {member.FamilyName}", team.Markup);
        // A member's roles are joined with a comma and no space.
        Assert.Contains("Founder,Chief Executive", team.Markup);

        var press = Render<PressPage>();
        // Press articles from all sections are flattened; each must render one .press-box and show
        // its title.
        Assert.Equal(Store.PressSections.SelectMany(s => s.PressArticles).Count(), press.FindAll(".press-box").Count);
        foreach (var article in Store.PressSections.SelectMany(s => s.PressArticles))
            Assert.Contains(article.Title, press.Markup);
    }

    [Fact]
    public void How_it_works_for_buyers_ends_with_the_vehicle_and_title_release_notice()
    {
        var buying = Render<HowItWorkPageTabTwo>();
        Assert.Contains("Vehicle and Title release", buying.Find(".image-with-text.release").TextContent);
    }
}

public class ContactTests : SiteTest
{
    [Fact]
    public void The_contact_form_refuses_an_empty_message_and_sends_a_filled_form()
    {
        // The send button's selector is used twice, before and after the message is filled in.
        const string send = "[data-testid=send-message-button-in-contact-us-form]";
        var page = Render<ContactUsPage>();
        page.Find("[data-testid=name-input] input").Input("Eve Example");
        page.Find("[data-testid=email-input] input").Input("eve@example.com");
        page.Find("[data-testid=phone-number-input] input").Input("2025550143");
        page.Find("[data-testid=subject-dropdown] .selector").Click();
        // The subject list appears only after the dropdown opens, so the item is looked up and
        // clicked inside a retrying assertion.
        page.WaitForAssertion(() => page.FindAll("[data-testid=ul-for-subject-in-contact-us-form] li").Single(i => i.TextContent.Contains("Buying")).Click());

        // Only the message is left empty; the click marks the textarea with an error border and
        // nothing reaches the Store.
        page.Find(send).Click();
        page.WaitForAssertion(() => Assert.Contains("error-border", page.Find("[data-testid=message-textarea-in-contact-us-form] textarea").ClassName));
        Assert.Empty(Store.ContactMessages);

        page.Find("[data-testid=message-textarea-in-contact-us-form] textarea").Input("Can you ship a car to Lisbon?");
        page.Find(send).Click();
        page.WaitForAssertion(() => Assert.Single(Store.ContactMessages), TimeSpan.FromSeconds(10));
        var message = Store.ContactMessages[0];
        Assert.Equal(("Eve Example", "eve@example.com", "2025550143", "Buying", "Can you ship a car to Lisbon?"),
            (message.FullName, message.Email, message.Phone.Number, message.Subject, message.Message));
        // After a successful send the form is reset, shown by the name input's value becoming
        // empty.
        page.WaitForAssertion(() => Assert.Equal("", page.Find("[data-testid=name-input] input").GetAttribute("value")));
    }
}

public class NewsletterTests : SiteTest
{
    [Fact]
    public void The_footer_form_refuses_an_invalid_address_and_subscribes_a_valid_one()
    {
        // FormName is both the prefix of the input's test id and the value stored with the
        // subscription.
        var form = Render<NewsletterForm>(p => p.Add(f => f.FormName, "Footer"));
        var input = form.Find("[data-testid=Footer-email-subscription-input] input");

        // An address with no dot in its domain part is refused at once, with no wait needed.
        input.Input("fan@example");
        form.Find("[data-testid=subscribe-button]").Click();
        Assert.Contains("failed", form.Find("[data-testid=Footer-email-subscription-input] .input-content").ClassName);

        form.Find("[data-testid=Footer-email-subscription-input] input").Input("fan@example.com");
        form.Find("[data-testid=subscribe-button]").Click();
        form.WaitForAssertion(() => Assert.Equal(("fan@example.com", "Footer"),
            Store.NewsletterSubscriptions.Select(s => (s.Email, s.FormName)).Single()), TimeSpan.FromSeconds(10));
        // The last local storage write carries a NewsletterStorage object whose HasSubscribed flag
        // is set.
        form.WaitForAssertion(() => Assert.True(((NewsletterStorage)JSInterop.Invocations["Interop.LocalStorage.SetItem"].Last().Arguments[1]!).HasSubscribed));
    }

    [Fact]
    public async Task The_popup_shows_once_its_time_has_come_closes_with_Escape_and_is_not_shown_again()
    {
        // Lowers ShowAfter so the pop-up comes up within the wait below.
        Services.GetRequiredService<ApplicationState>().UsersConfiguration.NewsletterConfiguration.ShowAfter = 1;
        var page = Render(b =>
        {
            b.OpenComponent<DialogOutlet>(0);
            b.CloseComponent();
            b.OpenComponent<Newsletter>(1);
            b.CloseComponent();
        });

        page.WaitForAssertion(() => page.Find(".modal .newsletter-dialog"), TimeSpan.FromSeconds(10));
        var window = (DOMWindowService)Services.GetRequiredService<IDOMWindowService>();
        await page.InvokeAsync(() => window.HandleKeyUp("Escape"));
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".newsletter-dialog")));
        // "shown" and "closed" are sent without waiting for each other: either may arrive first
        page.WaitForAssertion(() => Assert.Equal(new[] { false, true }, Store.NewsletterPopUpReports.Select(r => r.IsVisible).Order()));

        // the site opened again: the service reads back what it saved in local storage and keeps the pop-up closed
        var saved = (NewsletterStorage)JSInterop.Invocations["Interop.LocalStorage.SetItem"].Last().Arguments[1]!;
        Assert.Single(saved.ShownTimes);
        // From here on every local storage read returns what was saved, including the one recorded
        // showing.
        JSInterop.Setup<NewsletterStorage?>("Interop.LocalStorage.GetItem", _ => true).SetResult(saved);
        // A new scope gives a new NewsletterService, which must read local storage rather than
        // reuse the first instance's state.
        await using var reopened = Services.CreateAsyncScope();
        var shownAgain = false;
        reopened.ServiceProvider.GetRequiredService<NewsletterService>().OnPopupShown += () => shownAgain = true;
        // Waits 2.5 seconds and then checks that the pop-up never fired.
        await Task.Delay(TimeSpan.FromSeconds(2.5));
        Assert.False(shownAgain);
    }
}
