/*
 * Chat-message search request; its paging, filters, phrase and sorting all come from FindRequest.
 */
using Phoenix.Base.Contracts.Requests;

namespace Phoenix.Chat.Api.Contracts.Requests;

public class FindChatMessagesRequest : FindRequest
{
}
