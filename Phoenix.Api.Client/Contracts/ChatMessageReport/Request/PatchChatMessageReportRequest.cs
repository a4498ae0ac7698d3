/*
 * Request record for changing a chat message report, with nullable long ids and reason, unlike the
 * int ids used on creation.
 */
#pragma warning disable 1591

#pragma warning disable CS8669

namespace Phoenix.Contracts.ChatMessageReport.Request
{
    using Phoenix.Base.Contracts.Enums;

    public record PatchChatMessageReportRequest(
        long? ChatMessageId,
        long? ReporterUserProfileId,
        ReportReason? Reason,
        string Explanation)
    {
    }
}
