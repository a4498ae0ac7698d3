/*
 * Wraps the parent's child content in a ul, adding the select-list class, any caller class and a
 * data-testid for tests. SearchList uses it to hold result items.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Forms;

public class SelectList: ComponentBase
{
    #region Render

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "ul");
        // A null ClassName leaves a trailing space after select-list.
        builder.AddAttribute(1, "class", "select-list " + ClassName);
        builder.AddAttribute(2, "data-testid", TestId);
        builder.AddAttribute(3, "b-px8cm0tk6m");
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }

    #endregion Render

    #region Markup

    [Parameter]
    public string? ClassName { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? TestId { get; set; }

    #endregion Markup
}
