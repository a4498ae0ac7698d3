/*
 * Signals an email that is already subscribed, with a fixed message.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class EmailSubscribedException : Exception
{
    public EmailSubscribedException() : base("This email is already subscribed.")
    {
    }
}
