/*
 * Renders a div wrapping a form that holds the caller's child content, with any caller-supplied
 * class appended to the container's own class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Base.Frontend.Components.Toggles;

public class RadioGroup : ComponentBase
{
    [Parameter] public string? ClassName { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // A null ClassName concatenates as an empty string, giving "radio-container " with a
        // trailing space.
        __builder.AddAttribute(1, "class", "radio-container " + ClassName);
        __builder.AddAttribute(2, "b-axk5goipdm");
        __builder.OpenElement(3, "form");
        __builder.AddAttribute(4, "class", "radio-group");
        __builder.AddAttribute(5, "action");
        __builder.AddAttribute(6, "b-axk5goipdm");
        // The child content is placed inside the form, so all of it shares that one form element.
        __builder.AddContent(7, ChildContent);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
