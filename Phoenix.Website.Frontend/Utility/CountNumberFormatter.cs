/*
 * Abbreviates counts with at most two decimals and a K or M suffix: 1234 gives 1.23K, 2500000
 * gives 2.5M, and values below 1000, negatives included, print unchanged.
 */
namespace Phoenix.Website.Frontend.Utility;

public class CountNumberFormatter
{
  public static string FormatAsAbbreviated(long number)
  {
    if (number >= 1_000_000)
    {
      return (number / 1000000.0).ToString("0.##") + "M";
    }

    if (number >= 1000)
    {
      return (number / 1000.0).ToString("0.##") + "K";
    }

    return number.ToString();
  }

  public static string FormatAsAbbreviated(int number)
  {
    if (number >= 1_000_000)
    {
      return (number / 1000000.0).ToString("0.##") + "M";
    }

    if (number >= 1000)
    {
      return (number / 1000.0).ToString("0.##") + "K";
    }

    return number.ToString();
  }
}
