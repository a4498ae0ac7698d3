/*
 * One recorded view of a listing: who viewed it, from which device, IP and user agent, through
 * which origin, and when. The string fields start as empty strings rather than null.
 */
using Phoenix.Contracts.View.Enums;

namespace Phoenix.Contracts.View.Models;

public class ListingView
{
    public long UserProfileId { get; set; }

    public string DeviceKey { get; set; } = "";

    public string IPAddress { get; set; } = "";

    public string UserAgent { get; set; } = "";

    public long ListingId { get; set; }

    public ViewOrigin Origin { get; set; }

    public DateTime Time { get; set; }
}
