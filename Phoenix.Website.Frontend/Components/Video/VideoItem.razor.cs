/*
 * Plays one MP4 clip with the browser's own controls and shows a timer string after the player,
 * both inside a wrapper div.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Video;

public class VideoItem : ComponentBase
{
    [Parameter]
    public string? Video { get; set; }

    [Parameter]
    public string? VideoTimer { get; set; }

    [Parameter]
    public string VideoHeight { get; set; } = "100%";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "video-wrapper");
        __builder.AddAttribute(2, "b-jyewpkfckw");
        __builder.OpenElement(3, "video");
        // VideoHeight becomes the video element's height attribute, and the "100%" default is
        // passed through as text.
        __builder.AddAttribute(4, "height", VideoHeight);
        __builder.AddAttribute(5, "class", "video");
        // This single-argument overload adds controls as a boolean attribute, so the player shows
        // its native controls.
        __builder.AddAttribute(6, "controls");
        __builder.AddAttribute(7, "b-jyewpkfckw");
        __builder.OpenElement(8, "source");
        __builder.AddAttribute(9, "src", Video);
        __builder.AddAttribute(10, "type", "video/mp4");
        __builder.AddAttribute(11, "b-jyewpkfckw");
        __builder.CloseElement();
        // Browsers that can play the video ignore this text; only browsers without video support
        // show it.
        __builder.AddMarkupContent(12, "\n\t\tYour browser does not support the video tag.\n\t");
        __builder.CloseElement();
        __builder.AddMarkupContent(13, "\n\t");
        __builder.OpenElement(14, "div");
        __builder.AddAttribute(15, "class", "timer");
        __builder.AddAttribute(16, "b-jyewpkfckw");
        __builder.AddContent(17, VideoTimer);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
