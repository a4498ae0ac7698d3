/*
 * Response for a single ChatMessage; Item starts as an empty message.
 */
using Phoenix.Base.Contracts.Responses;
using Phoenix.Chat.Api.Contracts.Models;

namespace Phoenix.Chat.Api.Contracts.Responses;

public class GetChatMessageResponse : GetResponse<ChatMessage>
{
}
