/*
 * Paging request for chats, adding nothing to the inherited PagedRequest members.
 */
using Phoenix.Contracts.Base;

namespace Phoenix.Contracts.Chat.Request;

public class GetAllChatsRequest : PagedRequest
{
    
}
