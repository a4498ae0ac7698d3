/*
 * Base class that gives every model deriving from it a 64-bit Id.
 */
namespace Phoenix.Base.Contracts;

public abstract class Entity
{
    public long Id { get; set; }
}
