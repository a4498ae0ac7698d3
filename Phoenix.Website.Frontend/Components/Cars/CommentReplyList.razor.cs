/*
 * Wraps a single CarUserCounter in a div to show a reply count, passing Symbol and Text straight
 * through and RepliesCounter into the counter's UsersCounter slot.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Cars;

public class CommentReplyList : ComponentBase
{
    [Parameter]
    public string? ClassName { get; set; }
    
    [Parameter]
    public string? Symbol { get; set; }
    
    [Parameter]
    public string? Text { get; set; }

    /// <summary>
    /// RepliesCounter defaults to an empty string, so without it the counter shows only the Symbol
    /// and Text spans.
    /// </summary>
    [Parameter]
    public string RepliesCounter { get; set; } = "";
    
    [Parameter] 
    public EventCallback OnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "items-list " + ClassName);
        builder.AddAttribute(2, "b-le5jnvq8gx");

        builder.OpenComponent<CarUserCounter>(3);
        builder.AddComponentParameter(4, "Symbol", Symbol);
        builder.AddComponentParameter(5, "Text", Text);
        builder.AddComponentParameter(6, "UsersCounter", RepliesCounter);
        builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create(this, OnClick));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
