/*
 * Draws a fixed rating of four filled stars and one empty star, each a 20 by 20 image inside one
 * wrapper. There are no parameters, so every use shows the same four-of-five rating.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Testimonial;

public class StarRating : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "star-rating-wrapper");
        __builder.AddAttribute(2, "b-l2narlgjh4");
        // Each star gets its size as the string "20" and an explicitly empty Alt.
        __builder.OpenComponent<Image>(3);
        __builder.AddComponentParameter(4, "Src", "/Assets/Icons/star.svg");
        __builder.AddComponentParameter(5, "Alt", "");
        __builder.AddComponentParameter(6, "Width", "20");
        __builder.AddComponentParameter(7, "Height", "20");
        __builder.CloseComponent();
        __builder.AddMarkupContent(8, "\n\t");
        // The four filled stars share identical parameters; only their sequence numbers differ,
        // because each call site needs its own.
        __builder.OpenComponent<Image>(9);
        __builder.AddComponentParameter(10, "Src", "/Assets/Icons/star.svg");
        __builder.AddComponentParameter(11, "Alt", "");
        __builder.AddComponentParameter(12, "Width", "20");
        __builder.AddComponentParameter(13, "Height", "20");
        __builder.CloseComponent();
        __builder.AddMarkupContent(14, "\n\t");
        __builder.OpenComponent<Image>(15);
        __builder.AddComponentParameter(16, "Src", "/Assets/Icons/star.svg");
        __builder.AddComponentParameter(17, "Alt", "");
        __builder.AddComponentParameter(18, "Width", "20");
        __builder.AddComponentParameter(19, "Height", "20");
        __builder.CloseComponent();
        __builder.AddMarkupContent(20, "\n\t");
        __builder.OpenComponent<Image>(21);
        __builder.AddComponentParameter(22, "Src", "/Assets/Icons/star.svg");
        __builder.AddComponentParameter(23, "Alt", "");
        __builder.AddComponentParameter(24, "Width", "20");
        __builder.AddComponentParameter(25, "Height", "20");
        __builder.CloseComponent();
        __builder.AddMarkupContent(26, "\n\t");
        // Only this fifth image uses the empty-star icon. The count is not computed, so showing a
        // different rating means swapping Src between the two icon paths.
        __builder.OpenComponent<Image>(27);
        __builder.AddComponentParameter(28, "Src", "/Assets/Icons/star-empty.svg");
        __builder.AddComponentParameter(29, "Alt", "");
        __builder.AddComponentParameter(30, "Width", "20");
        __builder.AddComponentParameter(31, "Height", "20");
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
