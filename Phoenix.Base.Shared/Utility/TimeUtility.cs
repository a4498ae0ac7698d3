using System.Globalization;

namespace Phoenix.Base.Shared.Utility;

public static class TimeUtility
{
    /// <summary>
    /// Date as the site shows it: April 21, 2023.
    /// </summary>
    public static string FormatDate(DateTime time) => time.ToString("MMMM d, yyyy", CultureInfo.InvariantCulture);

    /// <summary>
    /// Hour as the site shows it: 09:33 PM.
    /// </summary>
    public static string FormatHour(DateTime time) => time.ToString("hh:mm tt", CultureInfo.InvariantCulture);

    /// <summary>
    /// A time span in words, in its largest whole unit: "3 hours ago" for a time that has passed,
    /// "3 hours left" when <paramref name="isRemaining"/> (the time until something ends).
    /// </summary>
    public static string ToHumanFormat(this TimeSpan time, bool isRemaining = false)
    {
        string amount;
        if (time.TotalDays >= 365)
        {
            amount = Plural((int)(time.TotalDays / 365), "year");
        }
        else if (time.TotalDays >= 30)
        {
            amount = Plural((int)(time.TotalDays / 30), "month");
        }
        else if (time.TotalDays >= 1)
        {
            amount = Plural((int)time.TotalDays, "day");
        }
        else if (time.TotalHours >= 1)
        {
            amount = Plural((int)time.TotalHours, "hour");
        }
        else if (time.TotalMinutes >= 1)
        {
            amount = Plural((int)time.TotalMinutes, "minute");
        }
        else
        {
            return isRemaining ? "less than a minute left" : "just now";
        }
        return amount + (isRemaining ? " left" : " ago");
    }

    /// <summary>
    /// The countdown of a timer: "5 days" while two days or more remain, then "47:59:59", and "59:59" in the last hour.
    /// </summary>
    public static string VisualiseRemainingTime(DateTime now, DateTime end)
    {
        var remaining = end - now;
        if (remaining < TimeSpan.Zero)
        {
            remaining = TimeSpan.Zero;
        }
        if (remaining.TotalHours >= 48)
        {
            return Plural((int)remaining.TotalDays, "day");
        }
        if (remaining.TotalHours >= 1)
        {
            return $"{(int)remaining.TotalHours}:{remaining.Minutes:00}:{remaining.Seconds:00}";
        }
        return $"{remaining.Minutes:00}:{remaining.Seconds:00}";
    }

    private static string Plural(int count, string unit) => count == 1 ? $"1 {unit}" : $"{count} {unit}s";
}
