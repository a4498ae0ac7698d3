/*
 * A two-slot layout: callers supply BasicContent and AccentContent fragments, which render into a
 * "basic" div and a second, accent-styled div inside one container.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Testimonial;

public class Testimonial : ComponentBase
{
    [Parameter]
    public RenderFragment BasicContent { get; set; }

    [Parameter]
    public RenderFragment AccentContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "testimonial-container");
        __builder.AddAttribute(2, "b-5z3ufa684b");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "basic");
        __builder.AddAttribute(5, "b-5z3ufa684b");
        // A null fragment adds nothing, so either slot can be left empty while its div is still
        // emitted.
        __builder.AddContent(6, BasicContent);
        __builder.CloseElement();
        __builder.AddMarkupContent(7, "\n\t");
        __builder.OpenElement(8, "div");
        __builder.AddAttribute(9, "class", "acccent");
        __builder.AddAttribute(10, "b-5z3ufa684b");
        __builder.AddContent(11, AccentContent);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
