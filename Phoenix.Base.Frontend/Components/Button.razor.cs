using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Base.Frontend.Components;

/// <summary>
/// Component wrapper for rendering buttons
/// </summary>
public class Button : ComponentBase
{
    /// <summary>
    /// Event that fires when the button is clicked
    /// </summary>
    [Parameter]
    public EventCallback OnClick { get; set; }

    /// <summary>
    /// Value used for tests
    /// </summary>
    [Parameter]
    public string? TestId { get; set; }

    /// <summary>
    /// When true, the busy spinner will be displayed, meaning that an action is taking place.
    /// </summary>
    [Parameter]
    public bool IsBusy { get; set; } = false;

    /// <summary>
    /// The button text
    /// </summary>
    [Parameter]
    public string? Text { get; set; }

    /// <summary>
    /// When true, the button appearance, will be disabled
    /// </summary>
    [Parameter]
    public bool IsDisabled { get; set; }

    /// <summary>
    /// Image that can be rendered left of the text
    /// </summary>
    [Parameter]
    public string? Image { get; set; }

    /// <summary>
    /// Class name to apply css specific to this instance 
    /// </summary>
    [Parameter]
    public string? ClassName { get; set; }

    /// <summary>
    /// Render "submit" for form submit buttons
    /// </summary>
    [Parameter]
    public string Type { get; set; } = "button";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "data-testid", TestId);
        // The disabled attribute is emitted only when true, and the browser then stops clicks from
        // reaching OnClick.
        builder.AddAttribute(2, "disabled", IsDisabled);
        builder.AddAttribute(3, "type", Type);
        // E.g. busy with ClassName "x" gives "base-button busy x "; extra spaces from empty parts
        // are harmless.
        builder.AddAttribute(4, "class", "base-button " + (IsBusy ? "busy" : "") + " " + ClassName + " " + (IsDisabled ? "inactive" : ""));
        // Adapts the parameterless OnClick to the mouse event callback the onclick attribute
        // expects.
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));

        // The image goes before the text, fixed at 20 by 20.
        if (Image != null)
        {
            builder.OpenComponent<Image>(6);
            builder.AddComponentParameter(7, "Src", Image);
            builder.AddComponentParameter(8, "Alt", "Button image");
            builder.AddComponentParameter(9, "Width", "20");
            builder.AddComponentParameter(10, "Height", "20");
            builder.CloseComponent();
        }

        builder.AddContent(11, Text);

        if (IsBusy)
        {
            // Appended after the text and only while IsBusy; the three empty divs are styled by
            // the bouncing-loader class.
            builder.AddMarkupContent(12, "<div class=\"bouncing-loader\"><div></div>\n            <div></div>\n            <div></div></div>");
        }

        builder.CloseElement();
    }
}
