/*
 * Request body that wraps one ChatMessageChange, which starts as an empty instance.
 */
using Phoenix.Chat.Api.Contracts.Models.Change;

namespace Phoenix.Chat.Api.Contracts.Requests;

public class CreateChatMessageRequest
{
    public ChatMessageChange ChatMessage { get; set; } = new();
}
