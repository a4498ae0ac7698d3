/*
 * Exception with a fixed message for an entity that was not found.
 */
namespace Phoenix.Base.Shared.Exceptions;

public class EntityNotFoundException : Exception
{
    public EntityNotFoundException() : base("The entity was not found.")
    {
    }
}
