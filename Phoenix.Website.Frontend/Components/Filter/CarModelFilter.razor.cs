/*
 * Renders a fixed set of five model options as text-only FilterItem tiles styled with the "model"
 * class, wrapped in a filter-container div and a filter-group div. Unlike the brand filter, no
 * click callback or image is passed to the tiles, and the component takes no parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Filter;

public class CarModelFilter : ComponentBase
{
    #region Markup

    /// <summary>
    /// Sequence numbers are fixed per call and rise in code order so Blazor's diffing can match
    /// frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "filter-container");
        builder.AddAttribute(2, "b-0rb11rzw4x");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "filter-group");
        builder.AddAttribute(5, "b-0rb11rzw4x");

        builder.OpenComponent<FilterItem>(6);
        // Only ClassName and Text are set; every other FilterItem parameter keeps that component's
        // own default.
        builder.AddComponentParameter(7, "ClassName", "model");
        builder.AddComponentParameter(8, "Text", "M3");
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\n\t\t");

        builder.OpenComponent<FilterItem>(10);
        builder.AddComponentParameter(11, "ClassName", "model");
        builder.AddComponentParameter(12, "Text", "M4");
        builder.CloseComponent();
        builder.AddMarkupContent(13, "\n\t\t");

        builder.OpenComponent<FilterItem>(14);
        builder.AddComponentParameter(15, "ClassName", "model");
        builder.AddComponentParameter(16, "Text", "M5");
        builder.CloseComponent();
        builder.AddMarkupContent(17, "\n\t\t");

        builder.OpenComponent<FilterItem>(18);
        builder.AddComponentParameter(19, "ClassName", "model");
        builder.AddComponentParameter(20, "Text", "Z3");
        builder.CloseComponent();
        builder.AddMarkupContent(21, "\n\t\t");

        builder.OpenComponent<FilterItem>(22);
        builder.AddComponentParameter(23, "ClassName", "model");
        // The values are plain display strings, so a numeric-looking one such as 540 is still
        // passed as text.
        builder.AddComponentParameter(24, "Text", "540");
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    #endregion Markup
}
