/*
 * Checks the number-typing helper, which corrects separators and regroups digits for a culture, as
 * well as the paginator's choice of page numbers and how money amounts are formatted and split
 * into spans. The typing and paginator tests call plain classes directly. Only MoneyView is
 * rendered, through the shared bunit context.
 */
using System.Globalization;
using Bunit;
using Phoenix.Base.Frontend.Components.Views;
using Phoenix.Base.Frontend.Utility;
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Tests.BaseFrontend;

public class NumberTypingAssistTests
{
    /// <summary>
    /// Clones the invariant culture, because the invariant instance is read-only, then sets its
    /// separators. Without group sizes it falls back to groups of three.
    /// </summary>
    private static NumberTypingAssist Assist(string decimalSeparator, string groupSeparator, params int[] groupSizes)
    {
        var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        culture.NumberFormat.NumberDecimalSeparator = decimalSeparator;
        culture.NumberFormat.NumberGroupSeparator = groupSeparator;
        culture.NumberFormat.NumberGroupSizes = groupSizes.Length > 0 ? groupSizes : [3];
        return new NumberTypingAssist(culture);
    }

    [Fact]
    public void Typed_separators_are_corrected_to_the_cultures()
    {
        // Where the culture's decimal separator is ",", a typed "." becomes ","; where "." is the
        // group separator, it is kept. A space typed as grouping becomes ",".
        Assert.Equal("1234,5", Assist(",", " ").AutoCorrectDecimalAndGroupingSeparators("1234.5"));
        Assert.Equal("1.234,5", Assist(",", ".").AutoCorrectDecimalAndGroupingSeparators("1.234,5"));
        Assert.Equal("1,234.5", Assist(".", ",").AutoCorrectDecimalAndGroupingSeparators("1 234.5"));
    }

    /// <summary>
    /// Each row gives the old text, the text after the keystroke and what is shown. A digit added
    /// or removed at the end regroups, so "1234" becomes "1,234" and "1,23" becomes "123". A digit
    /// typed after the decimal point regroups the whole part, while a digit inserted inside a group
    /// leaves "1,2534" as typed.
    /// </summary>
    [Theory]
    [InlineData("123", "1234", "1,234")]
    [InlineData("1,234", "1,23", "123")]
    [InlineData("1234.", "1234.5", "1,234.5")]
    [InlineData("1,234", "1,2534", "1,2534")]
    public void Whole_part_is_regrouped_when_a_digit_is_added_or_removed_at_the_end(string before, string typed, string shown) =>
        Assert.Equal(shown, Assist(".", ",").RegroupIfNeeded(before, typed));

    /// <summary>
    /// Group sizes 3 then 2 make the first group from the right three digits and every later group
    /// two, so 1234567 becomes 12,34,567.
    /// </summary>
    [Fact]
    public void Regrouping_follows_the_cultures_group_sizes() =>
        Assert.Equal("12,34,567", Assist(".", ",", 3, 2).Regroup("1234567"));
}

public class PaginatorUtilityTests
{
    /// <summary>
    /// Each row gives visible slots, page count, current page and the expected list, with 0 marking
    /// a gap. For example, 7 slots over 20 pages at page 1 are filled by pages 1 to 4, a gap, then
    /// 19 and 20.
    /// </summary>
    [Theory]
    [InlineData(7, 5, 3, new[] { 1, 2, 3, 4, 5 })]
    [InlineData(7, 20, 1, new[] { 1, 2, 3, 4, 0, 19, 20 })]
    [InlineData(7, 20, 20, new[] { 1, 2, 0, 17, 18, 19, 20 })]
    [InlineData(9, 20, 10, new[] { 1, 2, 0, 9, 10, 11, 0, 19, 20 })]
    public void Shows_all_pages_when_they_fit_else_the_ends_and_the_pages_around_the_current_with_gaps_as_0(
        int visiblePages, int pageCount, int page, int[] shown) =>
        Assert.Equal(shown, PaginatorUtility.GetVisiblePages(visiblePages, pageCount, page));
}

public class MoneyViewTests : FrontendTestContext
{
    [Fact]
    public void Money_view_renders_each_part_of_the_amount_in_its_own_span()
    {
        var view = Render<MoneyView>(p => p.Add(v => v.Value, 345300m).Add(v => v.CurrencyCode, CurrencyCode.USD));

        Assert.Equal("$345,300", view.Find(".money-view").TextContent);
        // 345,300 in dollars becomes a symbol span, two integer-group spans and the group
        // separator between them. No fraction spans appear because there are no cents.
        Assert.Equal(["number-currency", "number-integer", "number-group-separator", "number-integer"],
            view.FindAll(".money-view span").Select(s => s.ClassName));
    }

    /// <summary>
    /// Whole amounts drop the cents, so 999 shows no ".00", while fractional amounts show two
    /// places. A minus sign goes before the currency text.
    /// </summary>
    [Theory]
    [InlineData(12.5, CurrencyCode.GBP, "£12.50")]
    [InlineData(-1234.5, CurrencyCode.AED, "-AED 1,234.50")]
    [InlineData(999, CurrencyCode.CAD, "CA$999")]
    public void Amounts_show_the_symbol_and_cents_only_when_there_are_some(double amount, CurrencyCode currency, string shown) =>
        Assert.Equal(shown, CurrencyUtility.FormatCurrency((decimal)amount, currency));
}
