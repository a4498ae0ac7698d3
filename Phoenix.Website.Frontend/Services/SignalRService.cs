/*
 * Signature for handlers that each receive a single BidUpdate and return nothing.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Services;
using Phoenix.Website.Frontend.Hubs;
using Phoenix.Website.Shared.Types;

namespace Phoenix.Website.Frontend.Services;


public delegate void BidsUpdatedDelegate(BidUpdate bidUpdate);
