/*
 * Contract letting inputs register with and leave a containing parent.
 */
namespace Phoenix.Base.Frontend.Components.Inputs;

public interface IInputParent
{
    void AddInput(IInput input);

    void RemoveInput(IInput input);
}
