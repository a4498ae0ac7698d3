/*
 * Renders one quote card: a 42 by 42 quote icon, the quote in a paragraph, and an avatar block.
 * That block pairs a 69 by 69 picture with the person's name as a heading and their location as
 * plain text. The four values come from string parameters with no defaults, so any left unset are
 * null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Testimonial;

public class TestimonialItem : ComponentBase
{
    [Parameter]
    public string AvatarImage { get; set; }

    [Parameter]
    public string Text { get; set; }

    [Parameter]
    public string AvatarName { get; set; }

    [Parameter]
    public string AvatarAddress { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "testimonila-item-container");
        __builder.AddAttribute(2, "b-39c0gvq31n");
        __builder.OpenComponent<Image>(3);
        __builder.AddComponentParameter(4, "ClassName", "icon");
        __builder.AddComponentParameter(5, "Src", "/Assets/Icons/quote-down-square.svg");
        __builder.AddComponentParameter(6, "Alt", "Quotation marks");
        __builder.AddComponentParameter(7, "Width", "42");
        __builder.AddComponentParameter(8, "Height", "42");
        __builder.CloseComponent();
        __builder.AddMarkupContent(9, "\n\t");
        __builder.OpenElement(10, "p");
        __builder.AddAttribute(11, "b-39c0gvq31n");
        // Text goes through AddContent, so it is HTML-encoded and any markup in a quote shows as
        // literal characters.
        __builder.AddContent(12, Text);
        __builder.CloseElement();
        __builder.AddMarkupContent(13, "\n\t");
        __builder.OpenElement(14, "div");
        __builder.AddAttribute(15, "class", "avatar-info-wrapper");
        __builder.AddAttribute(16, "b-39c0gvq31n");
        __builder.OpenComponent<Image>(17);
        __builder.AddComponentParameter(18, "ClassName", "avatar-image");
        // The avatar path goes to Image unchanged; this is the only image here whose source comes
        // from a parameter.
        __builder.AddComponentParameter(19, "Src", AvatarImage);
        __builder.AddComponentParameter(20, "Alt", "Avatar");
        __builder.AddComponentParameter(21, "Width", "69");
        __builder.AddComponentParameter(22, "Height", "69");
        __builder.CloseComponent();
        __builder.AddMarkupContent(23, "\n\t\t");
        __builder.OpenElement(24, "div");
        __builder.AddAttribute(25, "class", "avatar-info");
        __builder.AddAttribute(26, "b-39c0gvq31n");
        __builder.OpenElement(27, "div");
        __builder.AddAttribute(28, "class", "avatar-content");
        __builder.AddAttribute(29, "b-39c0gvq31n");
        __builder.OpenElement(30, "h2");
        __builder.AddAttribute(31, "class", "heading-2");
        __builder.AddAttribute(32, "b-39c0gvq31n");
        __builder.AddContent(33, AvatarName);
        __builder.CloseElement();
        __builder.AddMarkupContent(34, "\n\t\t\t\t");
        // The address is bare text after the h2 inside avatar-content, so it takes that div's
        // styling.
        __builder.AddContent(35, AvatarAddress);
        // These four closes end, in order, avatar-content, avatar-info, avatar-info-wrapper and
        // the outer container. The count has to change with any added element.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
