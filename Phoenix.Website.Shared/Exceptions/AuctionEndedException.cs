/*
 * Signals that an auction has ended; with no message set, the base default applies.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class AuctionEndedException : Exception
{
    public AuctionEndedException()
    {
    }
}
