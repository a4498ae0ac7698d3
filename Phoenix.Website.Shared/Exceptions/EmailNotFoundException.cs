/*
 * Signals a lookup by email that matched nothing, with a fixed message.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class EmailNotFoundException : Exception
{
    public EmailNotFoundException() : base("The email was not found.")
    {
    }
}
