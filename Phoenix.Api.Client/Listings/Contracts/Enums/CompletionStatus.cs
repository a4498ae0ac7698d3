namespace Phoenix.Listings.Contracts.Enums;

public enum CompletionStatus
{
    ToDo,
    Pending,
    Complete
}
