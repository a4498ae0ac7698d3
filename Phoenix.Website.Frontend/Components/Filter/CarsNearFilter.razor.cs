/*
 * Frames a filter section as an article with three parts in order: a title, a tab strip filled
 * from the parent's child content, and a ToggleMap control. Text, ClassName and ChildContent are
 * all optional and are rendered where supplied.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Filter;

public class CarsNearFilter : ComponentBase
{
    #region Render

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "article");
        // ClassName is appended after a space. A null value concatenates as empty, leaving
        // "filter-container container " with a trailing space.
        builder.AddAttribute(1, "class", "filter-container container " + ClassName);
        builder.AddAttribute(2, "b-to5vmkhmuq");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "filter-title");
        builder.AddAttribute(5, "b-to5vmkhmuq");
        builder.AddContent(6, Text);
        builder.CloseElement();
        builder.AddMarkupContent(7, " \n\t");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "filter-tabs");
        builder.AddAttribute(10, "b-to5vmkhmuq");
        // Whatever markup the parent nests inside this component lands in the filter-tabs div;
        // with no child content the div renders empty.
        builder.AddContent(11, ChildContent);
        builder.CloseElement();
        builder.AddMarkupContent(12, "\n\t");

        // ToggleMap receives no parameters, so nothing here controls its state.
        builder.OpenComponent<Base.ToggleMap>(13);
        builder.CloseComponent();

        builder.CloseElement();
    }

    #endregion Render

    #region Markup

    [Parameter]
    public string? Text { get; set; }

    [Parameter]
    public string? ClassName { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    #endregion Markup
}
