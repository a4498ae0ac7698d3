/*
 * Signals a user lookup that matched no user, with a fixed message.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class UserNotFoundException : Exception
{
    public UserNotFoundException() : base("The user was not found.")
    {
    }
}
