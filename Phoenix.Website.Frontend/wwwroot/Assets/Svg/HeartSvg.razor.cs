/*
 * Renders a fixed heart icon as one block of SVG markup, 23.108 by 20.254 units, with a
 * translucent dark fill and a 1.5-wide white rounded stroke.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.wwwroot.Assets.Svg;

public class HeartSvg : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Sequence number 0 is enough because the component emits a single markup frame that never
        // changes.
        __builder.AddMarkupContent(0, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"23.108\" height=\"20.254\" viewBox=\"0 0 23.108 20.254\"><g id=\"Heart_01\" transform=\"translate(0.75 0.778)\"><path id=\"Vector\" d=\"M13.8,8.241C11.4,2.733,3,3.32,3,10.359S13.8,23.266,13.8,23.266s10.8-5.867,10.8-12.907S16.205,2.733,13.8,8.241Z\" transform=\"translate(-3 -4.54)\" fill=\"rgba(0,0,0,0.38)\" stroke=\"#fff\" stroke-linecap=\"round\" stroke-linejoin=\"round\" stroke-width=\"1.5\"></path></g></svg>");
    }
}
