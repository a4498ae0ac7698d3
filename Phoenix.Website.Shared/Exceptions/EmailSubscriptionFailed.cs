/*
 * Signals a failed subscription attempt; its fixed message asks the user to retry later.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class EmailSubscriptionFailed : Exception
{
    public EmailSubscriptionFailed()
        : base("Could not subscribe at the moment. Try again later.")
    {
    }
}
