/*
 * Maps ReportReason values to display labels by splitting each camel-cased name into capitalised
 * words. Other has its own label, and any value not listed, such as an undefined cast, falls to
 * "Unspecified".
 */
namespace Phoenix.Website.Shared.Enums;

public static class ReportReasonExtensions
{
    public static string ToFriendlyName(this ReportReason self)
    {
        return self switch
        {
            ReportReason.Spam => "Spam",
            ReportReason.Fraud => "Fraud",
            ReportReason.AbuseOrHarassment => "Abuse Or Harassment",
            ReportReason.HarmfulMisinformationOrGlorifyingViolence => "Harmful Misinformation Or Glorifying Violence",
            ReportReason.ExposingPrivateIdentifyingInformation => "Exposing Private Identifying Information",
            ReportReason.Other => "Other",
            _ => "Unspecified"
        };
    }
}
