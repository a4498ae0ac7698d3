/*
 * Declares the WatchlistService class, which holds no members or state.
 */
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Clients;

namespace Phoenix.Website.Frontend.Services;

public class WatchlistService
{
}
