namespace Phoenix.Website.Frontend.Enums;

/// <summary>
/// The aliases share values with the first four names, so ToString may print either name.
/// </summary>
public enum FormState
{
    Normal,
    Verified,
    Success,
    Error,

    // the other names the callers use for the same states
    Default = Normal, Initial = Normal, Disabled = Verified, Ok = Success, Invalid = Error,
}
