/*
 * Signals a sign-in failure; its message does not reveal whether the email or the password was
 * wrong.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class WrongEmailOrPasswordException : Exception
{
    public WrongEmailOrPasswordException()
        : base("An account with the specified email and password was not found.")
    {
    }
}
