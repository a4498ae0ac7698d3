/*
 * Placeholder for a slot with no testimonial: a 320 by 215 illustration followed by a large dark
 * button with a sell icon that invites the visitor to list a car.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Testimonial;

public class EmptyTestimonial : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "empty-testimonial");
        __builder.AddAttribute(2, "b-du0nmeu7nq");
        // Image and Button get their parameters by name as strings. A parameter renamed in those
        // components would therefore fail when parameters are set at run time, not when this
        // compiles.
        __builder.OpenComponent<Image>(3);
        __builder.AddComponentParameter(4, "ClassName", "empty-testimonial-image");
        __builder.AddComponentParameter(5, "Src", "/Assets/Images/empty-testimonial.svg");
        __builder.AddComponentParameter(6, "Alt", "Empty testimonial");
        __builder.AddComponentParameter(7, "Width", "320");
        __builder.AddComponentParameter(8, "Height", "215");
        __builder.CloseComponent();
        __builder.AddMarkupContent(9, "\n\t");
        __builder.OpenComponent<Button>(10);
        __builder.AddComponentParameter(11, "ClassName", "dark big");
        __builder.AddComponentParameter(12, "Image", "/Assets/Icons/sell.svg");
        __builder.AddComponentParameter(13, "Text", "Be here, sell now!");
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
