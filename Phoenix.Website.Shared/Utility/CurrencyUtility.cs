using System.Globalization;
using Phoenix.Common.Enums;

namespace Phoenix.Website.Shared.Utility;

/// <summary>
/// Kind of a piece of a formatted amount (as the browser's Intl.NumberFormat.formatToParts names them).
/// </summary>
public enum NumberPartType
{
    Integer,
    Fraction,
    UnaryMinus,
    Decimal,
    Group,
    Currency,
    Literal,
    WhiteSpace
}

public class NumberPart
{
    public NumberPartType Type { get; init; }
    public string Value { get; init; } = "";
}

/// <summary>
/// Formats amounts of money the way the site shows them: the currency's symbol, then the amount grouped by
/// thousands ("$345,300", "AED 1,000"); cents only when there are any ("$12.50").
/// </summary>
public static class CurrencyUtility
{
    /// <summary>
    /// A currency missing here falls back to its enum name, followed by a space.
    /// </summary>
    private static readonly Dictionary<CurrencyCode, string> symbols = new()
    {
        { CurrencyCode.USD, "$" },
        { CurrencyCode.CAD, "CA$" },
        { CurrencyCode.AUD, "A$" },
        { CurrencyCode.EUR, "€" },
        { CurrencyCode.GBP, "£" },
        { CurrencyCode.AED, "AED" },
    };

    public static string FormatCurrency(decimal value, CurrencyCode currencyCode)
    {
        return string.Concat(FormatToParts(value, currencyCode).Select(part => part.Value));
    }

    /// <summary>
    /// The formatted amount in pieces, so that each can be rendered on its own.
    /// </summary>
    public static List<NumberPart> FormatToParts(decimal value, CurrencyCode currencyCode)
    {
        var parts = new List<NumberPart>();

        if (value < 0)
            parts.Add(new NumberPart { Type = NumberPartType.UnaryMinus, Value = "-" });

        string symbol = symbols.GetValueOrDefault(currencyCode, currencyCode.ToString());
        parts.Add(new NumberPart { Type = NumberPartType.Currency, Value = symbol });
        // A space follows a symbol ending in a letter: "AED 1,000", but "CA$1,000".
        if (char.IsLetter(symbol[^1]))
            parts.Add(new NumberPart { Type = NumberPartType.WhiteSpace, Value = " " });

        // Whole amounts show no decimals. Any fraction shows exactly two, so 0.001 gives "$0.00".
        // Abs keeps the sign as its own part ahead of the symbol, so -5 gives "-$5".
        string number = Math.Abs(value).ToString(value % 1 == 0 ? "#,0" : "#,0.00", CultureInfo.InvariantCulture);
        string[] wholeAndFraction = number.Split('.');
        // The invariant culture guarantees ',' groups and '.' decimals, which these splits rely
        // on.
        string[] groups = wholeAndFraction[0].Split(',');
        for (int i = 0; i < groups.Length; i++)
        {
            if (i > 0)
                parts.Add(new NumberPart { Type = NumberPartType.Group, Value = "," });
            parts.Add(new NumberPart { Type = NumberPartType.Integer, Value = groups[i] });
        }

        if (wholeAndFraction.Length > 1)
        {
            parts.Add(new NumberPart { Type = NumberPartType.Decimal, Value = "." });
            parts.Add(new NumberPart { Type = NumberPartType.Fraction, Value = wholeAndFraction[1] });
        }

        return parts;
    }
}
