/*
 * Contract for adding and removing typed options on a select.
 */
namespace Phoenix.Base.Frontend.Components.Selects;

public interface ISelect<T>
{
    void AddOption(Option<T> option);

    void RemoveOption(Option<T> option);
}
