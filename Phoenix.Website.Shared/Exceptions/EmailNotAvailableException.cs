/*
 * Signals an email already in use, with a fixed user-facing message.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class EmailNotAvailableException : Exception
{
    public EmailNotAvailableException()
        : base("The email is already taken.")
    {
    }
}
