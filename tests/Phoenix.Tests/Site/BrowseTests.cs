/*
 * Renders the browse, search and category pages against the seeded listings and checks which
 * sections and listings appear. SectionTitles reads each section's "Name:(count)" heading so a
 * test can compare all sections at once. For an unknown path the test also requests the host over
 * HTTP to check the status code it returns.
 */
using System.Net;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Pages;

namespace Phoenix.Tests.Site;

/// <summary>Browse and search, category pages: the seeded listings as the pages ask for them.</summary>
public class BrowseTests : SiteTest
{
    /// <summary>
    /// A single timeout shared by every wait in the class.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public void The_auctions_page_shows_live_preview_and_available_now_and_a_country_filter_narrows_them()
    {
        var page = Render<LiveAuctionsPage>();
        // The outlet shows the country filter's selection dialog.
        var dialogs = Render<DialogOutlet>();

        page.WaitForAssertion(() =>
        {
            Assert.Equal(new[] { "Live Auctions:(3)", "Preview Auctions:(2)", "Available Now:(1)" }, SectionTitles(page));
            Assert.Contains("911 Carrera RS", page.Markup);
            Assert.Contains("300 SL Gullwing", page.Markup);
            Assert.Contains("Series IIA", page.Markup);
        }, Wait);
        // A sold listing appears on no auctions section.
        Assert.DoesNotContain("DB5", page.Markup); // sold: a result, not an auction

        // The first country filter belongs to the live section, so only that section's count
        // changes below: live goes from 3 to 1.
        page.FindAll(".countries-filter")[0].Click();
        dialogs.WaitForAssertion(() => Assert.Contains("United Kingdom 1", dialogs.Find(".select-list").TextContent), Wait);
        Assert.Contains("ALL 3", dialogs.Find(".select-list").TextContent); // the live section's countries, not every listing's
        dialogs.FindAll(".select-list-item").Single(i => i.TextContent.StartsWith("United Kingdom")).Click();

        page.WaitForAssertion(() => Assert.Equal(new[] { "Live Auctions:(1)", "Preview Auctions:(2)", "Available Now:(1)" }, SectionTitles(page)), Wait);
        Assert.Contains("E-Type Series 1", page.Markup);
        Assert.DoesNotContain("911 Carrera RS", page.Markup);
    }

    [Fact]
    public void The_search_page_shows_what_the_term_matches_in_each_phase()
    {
        var navigation = Services.GetRequiredService<NavigationManager>();
        navigation.NavigateTo(navigation.GetUriWithQueryParameter("s", "196"));
        var page = Render<SearchPage>();

        // Only two sections are shown for this term, each with two listings.
        page.WaitForAssertion(() => Assert.Equal(new[] { "Ending Soon:(2)", "Previous:(2)" }, SectionTitles(page)), Wait);
        var previous = page.FindAll(".auctions-row")[1].TextContent;
        // Checks order within the previous section by text position: the listing that ended latest
        // comes first.
        Assert.True(previous.IndexOf("Series IIA") < previous.IndexOf("DB5")); // the latest ended first
        Assert.DoesNotContain("911 Carrera RS", page.Markup);
    }

    [Fact]
    public void Typing_in_the_nav_search_suggests_listings_and_a_suggestion_opens_the_search_page()
    {
        var nav = Render<NewNavMenu>();

        nav.Find("[data-testid=search-button]").Click();
        nav.WaitForElement("input.input-control").Input("por");

        // Non-breaking spaces in the suggestion are normalised to plain spaces before comparing.
        nav.WaitForAssertion(() => Assert.Equal("Porsche 911 Carrera RS1", nav.Find(".search-list-item").TextContent.Replace("\u00A0", " ")), Wait);
        nav.WaitForAssertion(() =>
        {
            nav.Find(".search-list-item").Click(); // again if the hub's connecting re-rendered the nav under the click
            Assert.EndsWith("/search/?s=Porsche%20911%20Carrera%20RS", Services.GetRequiredService<NavigationManager>().Uri);
        }, Wait);
    }

    [Fact]
    public void A_category_page_lists_the_listings_filed_under_it()
    {
        var page = Render<CategoryPage>(p => p.Add(x => x.CategoryPath, "classics/british"));

        page.WaitForAssertion(() => // the page loads once more when its parameters are set: all from one render
        {
            // Three listings are filed under this category path.
            Assert.Contains("British Classics Auctions:(3)", page.Find(".category-title").TextContent);
            Assert.Contains("E-Type Series 1", page.Markup);
            Assert.Contains("DB5", page.Markup);
            Assert.Contains("Series IIA", page.Markup);
        }, Wait);
    }

    [Fact]
    public async Task An_unknown_path_shows_the_not_found_page_with_status_404()
    {
        var page = Render<CategoryPage>(p => p.Add(x => x.CategoryPath, "no/such/page"));
        page.WaitForAssertion(() => Assert.Contains("This page got lost in conversation.", page.Find(".not-found-section").TextContent), Wait);

        using var browser = new HttpClient { BaseAddress = Origin };
        // Asking for HTML makes the host answer as it would for a browser.
        browser.DefaultRequestHeaders.Accept.ParseAdd("text/html");
        var response = await browser.GetAsync("/no/such/page");
        Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        // The 404 body is still the site's own page, which then shows the not-found content.
        Assert.Contains("_framework/blazor.webassembly.js", await response.Content.ReadAsStringAsync()); // the site, to show it
    }

    /// <summary>
    /// Titles are trimmed so markup whitespace does not affect the comparison.
    /// </summary>
    private static string[] SectionTitles<T>(IRenderedComponent<T> page) where T : IComponent =>
        page.FindAll(".section-nav-container .title").Select(t => t.TextContent.Trim()).ToArray();
}
