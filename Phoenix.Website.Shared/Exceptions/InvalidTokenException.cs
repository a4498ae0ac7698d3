/*
 * Signals an invalid token with a short fixed message and no inner exception.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class InvalidTokenException : Exception
{
    public InvalidTokenException() : base("Invalid token.")
    {
    }
}
