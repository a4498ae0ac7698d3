namespace Phoenix.Base.Frontend.Components.Forms;

/// <summary>
/// Unchanged is the default value, matching the state right after init.
/// </summary>
public enum FormChangeState
{
    /// <summary>
    /// After init or when something is cancelled
    /// </summary>
    Unchanged,
    
    /// <summary>
    /// When something is changed
    /// </summary>
    Changed,
    
    /// <summary>
    /// After use clicks save and it succeeded
    /// </summary>
    Saved
}
