/*
 * Signature for handlers that receive an AuctionExtensionUpdate and return nothing.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Phoenix.Website.Frontend.Clients;
using System.Collections.Concurrent;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Frontend.Services;

public delegate void AuctionEndTimeUpdateDelegate(AuctionExtensionUpdate update);
