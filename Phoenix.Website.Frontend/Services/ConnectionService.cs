/*
 * Wraps a SignalR HubConnection, starting it in the background from the constructor. It exposes a
 * three-state IsConnected, which is null until first decided and raises OnIsConnectedChange only
 * on a real change. Liveness is judged by a heartbeat: each "OnTimeStampReceived" message
 * refreshes _lastSynchronisationTime. A loop polling every 100 ms marks the connection down once
 * no stamp has come for more than 10 seconds, and up again when one does. ReconnectAsync stops and
 * restarts the hub. While it runs, _forcedReconnect makes the event handlers and the start loop
 * skip their failure handling. Dispose only cancels the polling loop.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Frontend.Services.Policies;

namespace Phoenix.Website.Frontend.Services;

public class ConnectionService : IConnectionService, IDisposable
{
    private DateTime _lastSynchronisationTime;

    private bool? _isConnected;
    private bool _forcedReconnect;
    private HubConnection HubConnection { get; }
    private ILogger Logger { get; }

    public event Action? OnIsConnectedChange;
    public bool? IsConnected
    {
        get => _isConnected;
        set
        {
            // Returning early on an equal value means the event and the log fire only on
            // transitions.
            if (value == _isConnected) return;
            _isConnected = value;
            Logger.LogInformation("Set connected state to: " + _isConnected);
            OnIsConnectedChange?.Invoke();
        }
    }

    private readonly TimeSpan timeout = TimeSpan.FromSeconds(10);
    private CancellationTokenSource _cancellationTokenSource = new();
    public event Action? OnForcedReconnect;

    public ConnectionService(
        HubConnection hubConnection,
        ILogger<ConnectionService> logger)
    {
        HubConnection = hubConnection;
        Logger = logger;

        HubConnection.Closed += this.HubConnection_Closed;
        HubConnection.Reconnecting += this.HubConnection_Reconnecting;
        HubConnection.Reconnected += this.HubConnection_Reconnected;
        HubConnection.On<DateTime>("OnTimeStampReceived", this.HandleTimeStampReceived);

        // Fire-and-forget: the constructor returns before the connection is up.
        RunAsync().AndForget();
    }

    public void Dispose()
    {
        _cancellationTokenSource.Cancel();
    }

    public async Task ReconnectAsync()
    {
        // Set before StopAsync so that the Closed event raised by the stop does not mark the
        // connection as down.
        _forcedReconnect = true;
        await HubConnection.StopAsync();
        try
        {
            Logger.LogInformation("Reconnecting");
            await HubConnection.StartAsync();
        }
        catch (InvalidOperationException e)
        {
            Logger.LogInformation("Invalid operation exception when reconnecting {ex}", e.Message);
        }
        catch (Exception e)
        {
            Logger.LogError("Could not forcefully reconnect to hub. {Exception}", e);
        }

        // The flag is cleared and OnForcedReconnect is raised whether or not the restart worked.
        // IsConnected is not set here and follows the heartbeat loop.
        _forcedReconnect = false;
        OnForcedReconnect?.Invoke();
    }

    public Task InvokeAsync(string methodName, object arg1)
    {
        return HubConnection.InvokeAsync(methodName, arg1);
    }

    public IDisposable On<T1>(string methodName, Action<T1> handler)
    {
        return HubConnection.On(methodName, handler);
    }

    public IDisposable On<T1>(string methodName, Func<T1, Task> handler)
    {
        return HubConnection.On(methodName, handler);
    }

    /// <summary>
    /// Retries StartAsync until it succeeds or the policy returns a null delay. On a null delay it
    /// logs and returns normally, so RunAsync still goes on and its heartbeat check decides the
    /// state.
    /// </summary>
    private async Task StartAsync()
    {
        IRetryPolicy retryPolicy = new ForeverRetryPolicy();
        var started = DateTime.UtcNow;
        var retryContext = new RetryContext();

        while (true)
        {
            try
            {
                Logger.LogInformation("Started connection");
                await HubConnection.StartAsync();
                break;
            }
            catch (Exception e)
            {
                // During a forced reconnect, only the reason is recorded. The loop retries at
                // once, with no delay and no increase in the retry count.
                if (_forcedReconnect)
                {
                    retryContext.RetryReason = new Exception("Forced reconnect");
                }
                else
                {
                    IsConnected = false;
                    retryContext.RetryReason = e;
                    retryContext.PreviousRetryCount++;
                    retryContext.ElapsedTime = DateTime.UtcNow - started;
                    var retryDelay = retryPolicy.NextRetryDelay(retryContext);

                    if (retryDelay is null)
                    {
                        Logger.LogError("Failed to connect to hub.\n{Exception}", e);
                        return;
                    }

                    Logger.LogError("Failed to connect to hub. Retrying...\n{Exception}", e);
                    await Task.Delay(retryDelay.Value);
                }
            }
        }
    }

    private async Task RunAsync()
    {
        await StartAsync();
        // Starting the 10-second window at now avoids an instant timeout when no stamp has arrived
        // yet.
        _lastSynchronisationTime = DateTime.UtcNow;
        IsConnected = true;
        Logger.LogInformation("Connected to hub.");
        while (!_cancellationTokenSource.Token.IsCancellationRequested)
        {

            // Example: with the last stamp at 12:00:00, a check at 12:00:10.1 sets false, and the
            // next stamp flips the state back to true. A gap of exactly 10 s still counts as
            // connected.
            if (DateTime.UtcNow - _lastSynchronisationTime > timeout)
            {
                if (IsConnected != false)
                {
                    Logger.LogInformation("Timed out.");
                    IsConnected = false;
                }
            }
            else
            {
                if (IsConnected != true)
                {
                    Logger.LogInformation("Reconnected.");
                    IsConnected = true;
                }
            }

            await Task.Delay(100);
        }
    }

    private async Task HubConnection_Closed(Exception? ex)
    {
        // Returns at once during ReconnectAsync so the deliberate stop is not reported as a
        // disconnect.
        if (_forcedReconnect) return;
        Logger.LogError("Disconnected from hub:\n{Exception}", ex);
        IsConnected = false;
    }

    private async Task HubConnection_Reconnecting(Exception? ex)
    {
        if (_forcedReconnect) return;
        Logger.LogError("Disconnected from hub. Reconnecting...\n{Exception}", ex);
        IsConnected = false;
    }

    private async Task HubConnection_Reconnected(string? connectionId)
    {
        if (_forcedReconnect)
        {
            Logger.LogInformation("Force reconnected");
            return;
        }
        Logger.LogInformation("Reconnected to hub.");
    }

    private void HandleTimeStampReceived(DateTime dt)
    {
        // Uses the local arrival time and ignores the server's value, so clock skew between client
        // and server has no effect.
        _lastSynchronisationTime = DateTime.UtcNow;
    }
}
