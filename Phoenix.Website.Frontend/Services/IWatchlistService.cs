/*
 * Declares WatchlistServiceDelegate, a void delegate with no parameters, so its handlers receive
 * no arguments.
 */
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Types;
using System.Collections.Concurrent;

namespace Phoenix.Website.Frontend.Services
{
    public delegate void WatchlistServiceDelegate();

}
