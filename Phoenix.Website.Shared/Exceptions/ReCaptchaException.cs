/*
 * Signals a reCAPTCHA score below the required threshold, with a fixed message.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class ReCaptchaException : Exception
{
    public ReCaptchaException() : base("ReCaptcha score did not pass required threshold.")
    {
    }
}
