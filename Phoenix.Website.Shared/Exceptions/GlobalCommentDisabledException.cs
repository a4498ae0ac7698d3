/*
 * Signals that commenting is switched off site-wide, with a fixed message.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class GlobalCommentDisabledException : Exception
{
    public GlobalCommentDisabledException() : base("Commenting has been globally disabled.")
    {
    }
}
