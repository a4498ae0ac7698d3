namespace Phoenix.Contracts.ChatMessageReport.Request;

#region <<< Usings >>>

using Phoenix.Contracts.Base;
using Phoenix.Base.Contracts.Enums;

#endregion

/// <summary>
/// Request model for retrieving all ChatMessageReports with pagination.
/// </summary>
public class GetAllChatMessageReportsRequest : PagedRequest
{
}
