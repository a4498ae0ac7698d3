/*
 * Signals a generic internal server error with a fixed message and no inner exception.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class InternalServerException : Exception
{
    public InternalServerException() : base("An internal server error has occurred.")
    {
    }
}
