/*
 * Signals a username conflict with a fixed user-facing message.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class UsernameNotAvailableException : Exception
{
    public UsernameNotAvailableException()
        : base("Username is already taken.")
    {
    }
}
