/*
 * Wraps an HttpRequestException, putting the url in the message and keeping the original as
 * InnerException.
 */
using System;
using System.Net.Http;

namespace Phoenix.Website.Shared.Exceptions;

public class NoConnectionException : Exception
{
    public NoConnectionException(string url, HttpRequestException ex)
        : base($"Failed to connect to {url}.", ex)
    {
    }
}
