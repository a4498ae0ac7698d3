namespace Phoenix.Contracts.ChatMessageReport.Response;

#region <<< Usings >>>

using Phoenix.Base.Contracts.Responses;
using Phoenix.Common.Types;
using Phoenix.Base.Contracts.Enums;

#endregion

/// <summary>
/// Paginated response for ChatMessageReports.
/// </summary>
public class ChatMessageReportPagedResponse 
    : PagedResponse<ChatMessageReportResponse>
{
}
