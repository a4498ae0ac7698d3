/*
 * Signals a bid that is too low; with no message set, the base default applies.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class BidTooLowException : Exception
{
    public BidTooLowException()
    {
    }
}
