/*
 * Exception for a response that failed to deserialize, keeping the original error as inner
 * exception.
 */
namespace Phoenix.Base.Shared.Exceptions;

public class DeserializationException : Exception
{
    public DeserializationException(Exception innerException) : base("The response could not be deserialized.", innerException)
    {
    }
}
