/*
 * Typed view that adds a strongly typed Value alongside the object-typed one.
 */
namespace Phoenix.Base.Frontend.Components.Views;

public interface IView<T> : IView
{
    public T Value { get; set; }
}
