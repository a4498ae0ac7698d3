/*
 * Renders one gallery entry: an anchor that points at the full-size image and carries its size and
 * source as data attributes, with a scaled thumbnail Image inside. The thumbnail size falls back
 * to the full size when no thumbnail dimensions are given.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Common.PhotoSwipe;

public class PhotoSwipeItem : ComponentBase
{
    [Inject]
    protected IRenderingContext RenderingContext { get; set; } = default!;

    [Parameter]
    public required int Width { get; set; }

    [Parameter]
    public required int Height { get; set; }

    [Parameter]
    public string Path { get; set; } = "";
    [Parameter]
    public string Alt { get; set; } = "";

    [Parameter]
    public int? ThumbnailWidth { get; set; }

    [Parameter]
    public int? ThumbnailHeight { get; set; }

    [Parameter]
    public string ClassName { get; set; } = "";

    [Parameter]
    public EventCallback OnClick { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "a");
        __builder.AddAttribute(1, "href", Path);
        // Size is encoded as width-height; for example, Width 1600 and Height 900 give "1600-900".
        __builder.AddAttribute(2, "data-lg-size", $"{Width}-{Height}");
        __builder.AddAttribute(3, "data-src", Path);
        __builder.AddAttribute(4, "data-cropped", "true");
        __builder.AddAttribute(5, "target", "_blank");
        // Prerendered markup has no bound event handlers, so a literal script string keeps the
        // link from navigating. Once the component is interactive, the OnClick callback is bound
        // instead.
        __builder.AddAttribute(6, "onclick", RenderingContext.IsPrerendering ? (object)"return false;" : OnClick);

        __builder.OpenComponent<Image>(7);
        __builder.AddComponentParameter(8, "ClassName", ClassName);
        // With ThumbnailWidth null and Width 1200, the thumbnail is requested at 1200 wide.
        var scaledSrc = ImageUtility.GetScaledImage(Path, ThumbnailWidth ?? Width, ThumbnailHeight ?? Height, 80, "");
        __builder.AddComponentParameter(9, "Src", scaledSrc);
        __builder.AddComponentParameter(10, "Alt", Alt);
        __builder.CloseComponent();

        __builder.CloseElement();
    }
}
