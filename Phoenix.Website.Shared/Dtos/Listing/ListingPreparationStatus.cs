namespace Phoenix.Website.Shared.Dtos.Listing
{
    public enum ListingPreparationStatus
    {
        ToDo,
        InProgress,
        InReview,
        Unapproved,
        Approved
    }
}
