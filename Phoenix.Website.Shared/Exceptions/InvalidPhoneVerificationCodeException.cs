/*
 * Signals a wrong phone verification code. Its message text matches the email variant's, so only
 * the type distinguishes them.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class InvalidPhoneVerificationCodeException : Exception
{
    public InvalidPhoneVerificationCodeException()
        : base("The verification code entered is not correct.")
    {
    }
}
