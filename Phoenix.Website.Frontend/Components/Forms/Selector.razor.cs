/*
 * Renders a clickable selector row showing its text, an optional badge and a right-chevron arrow
 * icon, and forwards clicks to OnClick. The row gets an error border class when the parent passes
 * FormState.Error.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Enums;

namespace Phoenix.Website.Frontend.Components.Forms;

public class Selector : ComponentBase
{
    #region Render

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Example: ClassName "wide" with FormState.Error gives "selector wide error-border". With
        // neither, the class string ends in two spaces.
        builder.AddAttribute(1, "class", "selector " + ClassName + " " + ErrorClass);
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddAttribute(3, "b-oi0uaxtxkw");

        builder.OpenElement(4, "span");
        builder.AddAttribute(5, "b-oi0uaxtxkw");
        builder.AddContent(6, Text);
        builder.CloseElement();

        // The badge appears only for a non-null value.
        if (Badge != null)
        {
            builder.OpenComponent<Base.Badge>(7);
            builder.AddComponentParameter(8, "Text", Badge);
            builder.CloseComponent();
        }

        // The arrow icon is always rendered with fixed size and source, independent of any
        // parameter.
        builder.OpenComponent<Base.Image>(9);
        builder.AddComponentParameter(10, "Src", "/Assets/Icons/chevron-right.svg");
        builder.AddComponentParameter(11, "Alt", "Arrow");
        builder.AddComponentParameter(12, "Width", "20");
        builder.AddComponentParameter(13, "Height", "20");
        builder.AddComponentParameter(14, "ClassName", "arrow");
        builder.CloseComponent();

        builder.CloseElement();
    }

    #endregion Render

    #region Markup

    [Parameter]
    public string Text { get; set; } = "";

    [Parameter]
    public string? Image { get; set; }

    [Parameter]
    public string? ClassName { get; set; }

    [Parameter]
    public string? Badge { get; set; }

    [Parameter]
    public FormState FormState { get; set; }

    [Parameter]
    public EventCallback OnClick { get; set; }

    /// <summary>
    /// Only FormState.Error adds the class; any other state gives an empty string.
    /// </summary>
    private string ErrorClass => FormState == FormState.Error ? "error-border" : "";

    #endregion Markup
}
