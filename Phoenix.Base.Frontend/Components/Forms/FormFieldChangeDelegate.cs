/*
 * Handler signature receiving a form field and its new value.
 */
namespace Phoenix.Base.Frontend.Components.Forms;

public delegate void FormFieldChangeDelegate(FormField formField, object value);
