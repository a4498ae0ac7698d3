/*
 * Renders one step of a process: an optional number badge, a heading text, and a span holding the
 * supporting text followed by optional raw markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.StepsLine;

public class StepItem : ComponentBase
{
    [Parameter]
    public string ClassName { get; set; }

    [Parameter]
    public string Number { get; set; } = "";

    [Parameter]
    public string Text { get; set; }

    [Parameter]
    public string SubText { get; set; }

    [Parameter]
    public MarkupString? MarkupStringText { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // A null ClassName concatenates as empty, which leaves "step-item " as the class.
        __builder.AddAttribute(1, "class", "step-item " + ClassName);
        __builder.AddAttribute(2, "b-xsj6zk6rmv");
        // The badge is skipped only when Number equals its empty-string default, which is how an
        // unnumbered step is shown.
        if (Number != "")
        {
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "number");
            __builder.AddAttribute(5, "b-xsj6zk6rmv");
            __builder.AddContent(6, Number);
            __builder.CloseElement();
        }
        __builder.AddContent(7, Text);
        __builder.AddMarkupContent(8, "\n\t");
        __builder.OpenElement(9, "span");
        __builder.AddAttribute(10, "b-xsj6zk6rmv");
        __builder.AddContent(11, SubText);
        __builder.AddMarkupContent(12, "\n\t\t");
        // Written as markup rather than encoded text, inside the same span and after SubText.
        __builder.AddContent(13, MarkupStringText);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
