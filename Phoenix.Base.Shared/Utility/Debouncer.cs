namespace Phoenix.Base.Shared.Utility;

/// <summary>
/// Runs an action once calls have stopped for a delay: each call cancels the one still waiting, so only the last runs.
/// </summary>
public class Debouncer
{
    private readonly TimeSpan delay;
    private CancellationTokenSource? waiting;

    public Debouncer(TimeSpan delay)
    {
        this.delay = delay;
    }

    public async Task InvokeAsync(Func<Task> action)
    {
        Cancel();
        var cancellation = waiting = new CancellationTokenSource();
        try
        {
            await Task.Delay(delay, cancellation.Token);
        }
        catch (TaskCanceledException)
        {
            return;
        }
        await action();
    }

    /// <summary>
    /// Stops the call that is waiting, if any.
    /// </summary>
    public void Cancel()
    {
        waiting?.Cancel();
    }
}
