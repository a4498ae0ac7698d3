/*
 * Report reasons where Undefined is 0 and the rest count up from 1, through Other at 6.
 */
namespace Phoenix.Base.Contracts.Enums;

public enum ReportReason
{
    Undefined = 0,
    Spam,
    Fraud,
    AbuseOrHarassment,
    HarmfulMisinformationOrGlorifyingViolence,
    ExposingPrivateIdentifyingInformation,
    Other
}
