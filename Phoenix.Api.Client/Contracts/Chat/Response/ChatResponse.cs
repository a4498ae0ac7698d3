/*
 * Record with no members, so any two instances compare equal.
 */
namespace Phoenix.Contracts.Chat.Response;

public record ChatResponse
{
    
}
