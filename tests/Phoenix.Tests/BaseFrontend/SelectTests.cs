/*
 * Renders the generic Select and the currency and phone-code selects and opens each one through
 * its dropdown button. The tests then check the listed options, the search filtering, and what a
 * click writes to Value, to OnChange and to the button label. Options exist in the markup only
 * while the dropdown is open, so each test clicks the button before reading the li.option
 * elements.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Common.Enums;

namespace Phoenix.Tests.BaseFrontend;

public class SelectTests : FrontendTestContext
{
    /// <summary>
    /// Parameters are passed by name strings. Renaming Value or Text on Option would therefore
    /// break this helper when the test runs, not when it compiles.
    /// </summary>
    private static RenderFragment OptionOf<T>(T value, string text) => b =>
    {
        b.OpenComponent<Option<T>>(0);
        b.AddComponentParameter(1, "Value", value);
        b.AddComponentParameter(2, "Text", text);
        b.CloseComponent();
    };

    // Typing in the search box: the select filters, waits a moment and scrolls to the first option; awaited to the end.
    private static Task SearchAsync<T>(IRenderedComponent<T> select, string text) where T : IComponent =>
        select.Find("[data-testid=search-input] input").InputAsync(new ChangeEventArgs { Value = text });

    [Fact]
    public void Select_lists_its_options_when_opened_and_picks_the_one_clicked()
    {
        var picked = new List<InputChangeEventArgs<int>>();
        var select = Render<Select<int>>(p => p
            .Add(s => s.PlaceholderText, "Doors")
            .Add(s => s.OnChange, args => picked.Add(args))
            .Add(s => s.ChildContent, b =>
            {
                b.AddContent(0, OptionOf(2, "Two"));
                b.AddContent(1, OptionOf(4, "Four"));
            }));
        // Before anything is picked, the button shows the placeholder text.
        Assert.Equal("Doors", select.Find("#dropdown-button span").TextContent);

        select.Find("#dropdown-button").Click();
        var options = select.FindAll("li.option");
        Assert.Equal(["Two", "Four"], options.Select(o => o.TextContent.Trim()));

        // Clicking the second option sets Value to 4 and raises OnChange once, flagged as a user
        // change. It also puts the option's text on the button and closes the list.
        options[1].Click();
        Assert.Equal(4, select.Instance.Value);
        Assert.True(Assert.Single(picked).ByUser);
        Assert.Equal("Four", select.Find("#dropdown-button span").TextContent);
        Assert.Empty(select.FindAll("li.option"));
    }

    [Fact]
    public async Task Currency_select_finds_a_currency_by_its_name()
    {
        var select = Render<CurrencySelect>();
        select.Find("#dropdown-button").Click();
        // With no search, all six currencies are listed.
        Assert.Equal(6, select.FindAll("li.option").Count);

        // The search matches the currency's name as well as its code and leaves one option. After
        // the pick, the button shows the code.
        await SearchAsync(select, "pound");
        Assert.Single(select.FindAll("li.option")).Click();
        Assert.Equal(CurrencyCode.GBP, select.Instance.Value);
        Assert.Equal("GBP", select.Find("#dropdown-button span").TextContent);
    }

    [Fact]
    public async Task Phone_code_select_searches_prefixes_by_digits_starting_ones_first_and_countries_by_name()
    {
        var select = Render<PhoneCodeSelect>();
        select.Find("#dropdown-button").Click();
        string[] Found() => select.FindAll("li.option span").Select(s => s.TextContent).ToArray();

        // The expected order puts prefixes that start with the typed digits ahead of those that
        // only contain them.
        await SearchAsync(select, "+44");
        Assert.Equal(["United Kingdom", "Guernsey", "Jersey", "Isle of Man", "Bermuda", "Angola"], Found());

        // A text search matches country names instead, and the results are listed in name order.
        await SearchAsync(select, "united");
        Assert.Equal(["United Arab Emirates", "United Kingdom", "United States"], Found());
    }
}
