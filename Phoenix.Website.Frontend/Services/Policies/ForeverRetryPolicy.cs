/*
 * Gives SignalR automatic reconnection a fixed delay that never ends retrying. The delay is five
 * seconds by default, or the TimeSpan passed to the constructor.
 */
using Microsoft.AspNetCore.SignalR.Client;
using System;

namespace Phoenix.Website.Frontend.Services.Policies;

public class ForeverRetryPolicy : IRetryPolicy
{
  private TimeSpan _timeSpan;

  public ForeverRetryPolicy()
  {
    _timeSpan = TimeSpan.FromSeconds(5);
  }

  public ForeverRetryPolicy(TimeSpan timeSpan)
  {
    _timeSpan = timeSpan;
  }

  /// <summary>
  /// Returning a non-null delay on every call means the client never gives up, because SignalR
  /// stops reconnecting only when this returns null.
  /// </summary>
  public TimeSpan? NextRetryDelay(RetryContext retryContext)
  {
    return _timeSpan;
  }
}
