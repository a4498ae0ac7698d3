/*
 * Base class for requests that fetch a single item by its Id.
 */
namespace Phoenix.Base.Contracts.Requests;

public abstract class GetRequest
{
    public long Id { get; set; }
}
