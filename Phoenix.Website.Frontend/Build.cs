/// <summary>
/// Build timestamp constants in three forms: full, date-only and W3C with UTC offset.
/// </summary>
public static class Build
{
    public const string Time = "2024-09-13 08:14:26";
    public const string ShortTime = "2024-09-13";
    public const string W3CTime = "2024-09-13T08:14:26+00:00";
}
