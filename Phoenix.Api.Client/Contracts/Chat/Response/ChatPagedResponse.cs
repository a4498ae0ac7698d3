namespace Phoenix.Contracts.Chat.Response;

#region <<< Usings >>>

using Phoenix.Base.Contracts.Responses;
using Phoenix.Base.Contracts.Enums;

#endregion

/// <summary>
/// Paginated response for Chats.
/// </summary>
public class ChatPagedResponse : PagedResponse<ChatResponse>
{
}
