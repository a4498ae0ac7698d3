/*
 * Base view contract exposing the current value as a nullable object.
 */
namespace Phoenix.Base.Frontend.Components.Views;

public interface IView
{
    public object? ValueAsObject { get; set; }
}
