/*
 * Holds the current auto-save state and raises OnStateChange only when a different value is
 * assigned.
 */
namespace Phoenix.Website.Frontend.Services;

public class AutoSaveIndicatorService
{
    private AutoSaveState state;
    
    public AutoSaveState State
    {
        get => state;
        set
        {
            if (value == state)
                return;
            
            state = value;
            OnStateChange?.Invoke();
        }
    }

    public event Action? OnStateChange;
}
