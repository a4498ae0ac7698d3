/*
 * Signals that the caller may not perform the requested action, with a fixed message.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class UnauthorizedException : Exception
{
    public UnauthorizedException() : base("Unauthorized to complete this action.")
    {
    }
}
