/*
 * Handler signature receiving only the form field involved.
 */
namespace Phoenix.Base.Frontend.Components.Forms;

public delegate void FormFieldDelegate(FormField formField);
