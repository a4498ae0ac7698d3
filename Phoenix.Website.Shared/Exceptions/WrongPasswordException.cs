/*
 * Signals a wrong password with a short fixed message, separate from the combined
 * email-or-password case.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class WrongPasswordException : Exception
{
    public WrongPasswordException() : base("Wrong password.")
    {
    }
}
