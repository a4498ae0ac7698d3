/*
 * One page of ChatMessage results with its offset and total count.
 */
using Phoenix.Base.Contracts.Responses;

namespace Phoenix.Chat.Api.Contracts.Responses;

public class FindChatMessagesResponse : PagedResponse<Models.ChatMessage>
{
}
