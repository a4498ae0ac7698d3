/*
 * Signals a wrong email verification code. Its message matches the phone variant's, so catch by
 * type to tell them apart.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class InvalidEmailVerificationCodeException : Exception
{
    public InvalidEmailVerificationCodeException()
        : base("The verification code entered is not correct.")
    {
    }
}
