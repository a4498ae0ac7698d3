/*
 * Signals an internal API error with a fixed message and no inner exception.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class InternalApiException : Exception
{
    public InternalApiException() : base("There was an error in the internal API.")
    {
    }
}
