/*
 * Passes a caller-supplied message through the primary constructor to the base Exception.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class StripeException(string message) : Exception(message)
{
}
