/*
 * Signals an operation attempted without a signed-in user, with a fixed message.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class UserNotSignedInException : Exception
{
    public UserNotSignedInException() : base("User is not signed in")
    {
    }
}
