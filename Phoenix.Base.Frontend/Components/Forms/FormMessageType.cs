/*
 * Two message kinds a form can show: success or error.
 */
namespace Phoenix.Base.Frontend.Components.Forms;

public enum FormMessageType
{
    Success,
    Error
}
