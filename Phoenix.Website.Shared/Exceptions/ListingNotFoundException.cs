/*
 * Signals a missing listing; with no message set, the base default applies.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class ListingNotFoundException : Exception
{
    public ListingNotFoundException()
    {
    }
}
