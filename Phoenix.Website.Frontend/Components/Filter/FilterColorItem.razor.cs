/*
 * Renders a single color swatch div whose background is the Color parameter and which toggles a
 * "selected" class on each click; the selection stays inside this component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Filter;

public class FilterColorItem : ComponentBase
{
    [Parameter]
    public string Color { get; set; }
    [Parameter]
    public string ClassName { get; set; }
    private bool IsSelected { get; set; }
    private void AddClass()
    {
        IsSelected = !IsSelected;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var selectedClass = IsSelected ? "selected" : "";

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "filter-item-wrapper " + ClassName + " " + selectedClass);
        // Passing this as the receiver makes the component re-render after AddClass runs, which is
        // what updates the class. For example, ClassName "round" when selected gives
        // "filter-item-wrapper round selected".
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddClass));
        builder.AddAttribute(3, "style", "background-color: " + Color);
        builder.AddAttribute(4, "b-ie92ng3527");
        builder.CloseElement();
    }
}
