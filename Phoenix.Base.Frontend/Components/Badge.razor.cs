using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Base.Frontend.Components;

/// <summary>
/// A badge is a display summary, often given with numbers.
/// Realistically anything can fit in it
/// </summary>
public class Badge : ComponentBase
{
    /// <summary>
    /// The summary text. Should consist of numbers or a very short overview
    /// </summary>
    [Parameter]
    public string? Text { get; set; }

    /// <summary>
    /// Class name to apply css specific to this instance 
    /// </summary>
    [Parameter]
    public string? ClassName { get; set; }

    /// <summary>
    /// Sets the display to none respectively whether the div is rendered or not
    /// </summary>
    [Parameter]
    public bool IsHidden { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers stay constant literals so the diff can match frames between renders;
        // keep them unique and increasing.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "badge-wrapper " + ClassName);
        // Rendered only when true; the div stays in the tree and is just not displayed.
        builder.AddAttribute(2, "hidden", IsHidden);
        builder.AddAttribute(3, "b-9gzxywf8hy");
        builder.AddContent(4, Text);
        builder.CloseElement();
    }
}
