/*
 * Wraps a changed value; unlike Timed<T>, it carries no ModifiedAt.
 */
namespace Phoenix.Listings.Contracts.Models.Change;

public class TimedChange<T>
{
    public T Value { get; set; }
}
