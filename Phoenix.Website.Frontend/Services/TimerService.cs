using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;

namespace Phoenix.Website.Frontend.Services;

/// <summary>
/// Timer service.
/// </summary>
public class TimerService : IDisposable
{
    /// <summary>
    /// Gets time.
    /// </summary>
    public TimeSpan Time => DateTime.UtcNow - LaunchTime;

    /// <summary>
    /// Launch time.
    /// </summary>
    public DateTime LaunchTime { get; } = DateTime.UtcNow;

    /// <summary>
    /// Gets now time accounting for user local time.
    /// </summary>
    public DateTime Now => DateTime.UtcNow + _delta;

    /// <summary>
    /// The delta stays zero until the first server stamp arrives, so Now equals UtcNow until then.
    /// For example, a stamp of 12:00:05 received at local UTC 12:00:00 gives +5s.
    /// </summary>
    private TimeSpan _delta;
    private TimeSpan _lag;
    private bool _stopTimer;

    protected IConnectionService ConnectionService { get; }
    protected IRenderingContext RenderingContext { get; }

    /// <summary>
    /// Allows to catch on tick event.
    /// </summary>
    public event TimerDelegate? OnTick;

    /// <summary>
    /// Allows to catch event when time is received from the server.
    /// </summary>
    public event TimerDelegate? OnTimeReceived;

    public TimerService(IConnectionService connectionService, IRenderingContext renderingContext)
    {
        ConnectionService = connectionService;
        RenderingContext = renderingContext;

        ConnectionService.On<DateTime>("OnTimeStampReceived", HandleTimeStampReceivedAsync);

        // No tick loop runs during prerendering, so OnTick never fires there.
        if (!renderingContext.IsPrerendering)
            RunAsync().AndForget();
    }

    private async Task RunAsync()
    {
        while (!_stopTimer)
        {
            OnTick?.Invoke();

            // This gives roughly ten ticks per second. Task.Delay is a minimum wait, so ticks can
            // come later.
            await Task.Delay(100);
        }
    }

    private void HandleTimeStampReceivedAsync(DateTime time)
    {
        // Take the difference between UTC-now and the received time-stamp.
        // When you add this difference to a UTC-time you will get a correct, time stamped value, locally.
        _delta = time - DateTime.UtcNow;

        OnTimeReceived?.Invoke();
    }

    public void Dispose()
    {
        // The loop checks the flag only before each tick, so a delay already in progress finishes
        // before the loop exits, and no further tick fires.
        _stopTimer = true;
    }
}
