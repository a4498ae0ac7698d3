namespace Phoenix.Contracts.ChatMessageReport.Response;

#region <<< Usings >>>

using Phoenix.Contracts.Finder.Responses;
using Phoenix.Base.Contracts.Enums;

#endregion

/// <summary>
/// Paginated response for finding ChatMessageReports.
/// </summary>
public class FindChatMessageReportsResponse
    : FinderResponse<ChatMessageReportResponse>
{
}
