namespace Phoenix.Website.Frontend.Enums;

public enum FormState
{
    Normal,
    Verified,
    Success,
    Error,
}
