namespace Phoenix.Base.Frontend.Components.Forms;

/// <summary>
/// Undetermined is the default value, so a new form is neither valid nor invalid.
/// </summary>
public enum FormValidationState
{
    /// <summary>
    /// When the form validation is not yet tested
    /// </summary>
    Undetermined,
    
    /// <summary>
    /// When the form has validation errors
    /// </summary>
    Invalid,
    
    /// <summary>
    /// When the form has no validation errors
    /// </summary>
    Valid
}
