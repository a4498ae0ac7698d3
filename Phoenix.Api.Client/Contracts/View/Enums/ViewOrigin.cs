namespace Phoenix.Contracts.View.Enums;

/// <summary>
/// Represents the origin of a view tracking event.
/// </summary>
public enum ViewOrigin
{
    /// <summary>
    /// Undefined is listed last but is still 0, so default(ViewOrigin) is Undefined.
    /// </summary>
    ListingPage = 1,
    Carfax = 2,
    Undefined = 0,
}
