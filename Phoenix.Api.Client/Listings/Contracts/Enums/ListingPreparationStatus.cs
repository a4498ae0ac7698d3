namespace Phoenix.Listings.Contracts.Enums;

/// <summary>
/// Values are explicit, 0 through 4, so reordering lines does not change them.
/// </summary>
public enum ListingPreparationStatus
{
    ToDo = 0,
    InProgress = 1,
    InReview = 2,
    Unapproved = 3,
    Approved = 4
}
