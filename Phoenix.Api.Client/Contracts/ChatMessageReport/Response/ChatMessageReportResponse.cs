/*
 * Immutable record describing one chat message report: its id, optional message, reporter and
 * reason, explanation, and creation, modification and optional deletion times.
 */
#pragma warning disable 1591

#pragma warning disable CS8669

namespace Phoenix.Contracts.ChatMessageReport.Response
{
    using System;
    using Phoenix.Base.Contracts.Enums;

    public record ChatMessageReportResponse(
        long Id,
        long? ChatMessageId,
        long? ReporterUserProfileId,
        ReportReason? Reason,
        string Explanation,
        DateTime CreatedAt,
        DateTime ModifiedAt,
        DateTime? DeletedAt)
    {
    }
}
