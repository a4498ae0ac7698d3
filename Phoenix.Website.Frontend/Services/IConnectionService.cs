using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Services;

/// <summary>
/// Component responsible for handling the state of the SignalR connection.
/// </summary>
public interface IConnectionService
{
    /// <summary>
    /// Subscribers must unsubscribe when disposed, as NoConnectionBar does.
    /// </summary>
    event Action OnIsConnectedChange;

    event Action OnForcedReconnect;

    /// <summary>
    /// Three-valued: NoConnectionBar treats only false as disconnected.
    /// </summary>
    bool? IsConnected { get; }

    Task ReconnectAsync();

    Task InvokeAsync(string methodName, object arg1);

    IDisposable On<T1>(string methodName, Action<T1> handler);

    IDisposable On<T1>(string methodName, Func<T1, Task> handler);
}
