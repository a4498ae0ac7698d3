/*
 * Keeps the list of current alerts and notifies OnChange listeners after each change; every added
 * alert removes itself after 15 seconds unless removed sooner.
 */
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Frontend.Enums;

namespace Phoenix.Website.Frontend.Services;

public class Alert
{
    public AlertType Type { get; set; }
    public string Message { get; set; } = "";
}

public class AlertService
{
    private readonly List<Alert> _alerts = new();

    public IReadOnlyList<Alert> Alerts => _alerts;
    public event Action? OnChange;

    public void Add(AlertType type, string message)
    {
        var alert = new Alert
        {
            Type = type,
            Message = message
        };
        _alerts.Add(alert);
        OnChange?.Invoke();

        // Fire-and-forget timer, so Add returns at once.
        WaitAndRemoveAsync(alert).AndForget();
    }

    public void Remove(Alert alert)
    {
        // Notifies only when the alert was still present, so a manual removal followed by the
        // timer's removal raises a single change.
        if (_alerts.Remove(alert))
        {
            OnChange?.Invoke();
        }
    }

    private async Task WaitAndRemoveAsync(Alert alert)
    {
        await Task.Delay(TimeSpan.FromSeconds(15));
        Remove(alert);
    }
}
