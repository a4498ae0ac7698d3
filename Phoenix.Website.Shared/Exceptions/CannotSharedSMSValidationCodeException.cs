/*
 * Signals that an SMS code cannot be sent; its fixed message says a valid credit card is needed
 * first.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class CannotSendSmsValidationCodeException : Exception
{
    public CannotSendSmsValidationCodeException()
        : base("Please add a valid credit card before you can verify your phone.")
    {
    }
}
