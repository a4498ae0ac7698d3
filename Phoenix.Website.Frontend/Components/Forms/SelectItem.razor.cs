/*
 * Renders one clickable list entry with an optional 20x20 icon, its text and an optional sub-text
 * span. A click calls the parent's OnClick with this entry's Text, so parents tell entries apart
 * by their text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Forms;

public class SelectItem : ComponentBase
{
    #region Render

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "li");
        builder.AddAttribute(1, "data-testid", TestId);
        builder.AddAttribute(2, "class", "select-list-item " + ClassName);
        // A click anywhere on the li reaches HandleClickAsync; the mouse event data is discarded.
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
        builder.AddAttribute(4, "b-l0tmzs1hm0");

        // The icon and the sub-text are each added only when their parameter is non-null; an empty
        // string still renders them.
        if (Image != null)
        {
            builder.OpenComponent<Base.Image>(5);
            builder.AddComponentParameter(6, "Src", Image);
            builder.AddComponentParameter(7, "Alt", "Icon");
            builder.AddComponentParameter(8, "Width", "20");
            builder.AddComponentParameter(9, "Height", "20");
            builder.CloseComponent();
        }

        builder.AddContent(10, Text);

        if (SubText != null)
        {
            builder.OpenElement(11, "span");
            builder.AddAttribute(12, "b-l0tmzs1hm0");
            builder.AddContent(13, SubText);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    #endregion Render

    #region Markup

    [Parameter]
    public string? TestId { get; set; }

    [Parameter]
    public string? ClassName { get; set; }

    [Parameter]
    public string? Image { get; set; }

    [Parameter]
    public string? Text { get; set; }

    [Parameter]
    public string? SubText { get; set; }

    [Parameter]
    public EventCallback<string> OnClick { get; set; }

    [Parameter]
    public EventCallback OnSelect { get; set; }

    #endregion Markup

    #region Methods

    /// <summary>
    /// Passes Text, which may be null, to OnClick. With no callback bound, this completes without
    /// effect.
    /// </summary>
    private async Task HandleClickAsync()
    {
        await OnClick.InvokeAsync(Text);
    }

    #endregion Methods
}
