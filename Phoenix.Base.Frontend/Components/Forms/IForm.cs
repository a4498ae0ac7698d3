/*
 * Contract through which form fields join and leave a containing form.
 */
namespace Phoenix.Base.Frontend.Components.Forms;

public interface IForm
{
    void AddFormField(FormField formField);

    void RemoveFormField(FormField formField);
}
