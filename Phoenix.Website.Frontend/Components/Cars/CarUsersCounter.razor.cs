/*
 * Renders a clickable counter: a div that shows the counter value between an optional leading
 * Symbol span and an optional trailing Text span, and passes clicks on to the parent's OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Cars;

public class CarUserCounter : ComponentBase
{
    [Parameter]
    public string? Symbol { get; set; }
    
    [Parameter]
    public string? Text { get; set; }
    
    [Parameter]
    public string? UsersCounter { get; set; }
    
    [Parameter]
    public EventCallback OnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "user counter");
        // The parent's callback is wrapped as a mouse-event handler for the whole div, so a click
        // anywhere in the counter triggers it.
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddAttribute(3, "b-5csz7g969y");

        if (Symbol != null)
        {
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "b-5csz7g969y");
            builder.AddContent(6, Symbol);
            builder.CloseElement();
        }

        // UsersCounter is plain text between the two spans, so a null value renders nothing there.
        builder.AddContent(7, UsersCounter);

        if (Text != null)
        {
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "b-5csz7g969y");
            builder.AddContent(10, Text);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
