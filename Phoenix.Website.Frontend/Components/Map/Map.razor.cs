/*
 * Renders a map picture with one clickable marker placed over it. The component's own OnClick is
 * handed straight to the marker, so a parent is told about marker clicks without handling the
 * marker itself.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Map;

public class Map : ComponentBase
{
    [Parameter]
    public EventCallback OnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "map");
        __builder.AddAttribute(2, "b-c78ma13qi4");
        __builder.OpenComponent<Image>(3);
        __builder.AddComponentParameter(4, "Src", "/Assets/Images/map.jpg");
        __builder.CloseComponent();
        __builder.AddMarkupContent(5, "\n\t");
        __builder.OpenComponent<MapIcon>(6);
        // The top and left offsets are percentages of the marker's containing block, not pixels.
        __builder.AddComponentParameter(7, "Style", "position: absolute; top: 22%; left: 32%;");
        // Forwards the parent's OnClick to the marker.
        __builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create(this, OnClick));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
