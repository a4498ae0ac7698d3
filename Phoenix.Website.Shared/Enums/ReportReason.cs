/*
 * Report reasons numbered from 0; Undefined is first, so an unset reason reads as Undefined.
 */
namespace Phoenix.Website.Shared.Enums
{
    public enum ReportReason
    {
        Undefined,
        Spam,
        Fraud,
        AbuseOrHarassment,
        HarmfulMisinformationOrGlorifyingViolence,
        ExposingPrivateIdentifyingInformation,
        Other
    }
}
