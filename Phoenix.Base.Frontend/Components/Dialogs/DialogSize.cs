/*
 * Size choices for a dialog, ordered from smallest to largest.
 */
namespace Phoenix.Base.Frontend.Components.Dialogs;

public enum DialogSize
{
    Small,
    Normal,
    Large,
    ExtraLarge
}
