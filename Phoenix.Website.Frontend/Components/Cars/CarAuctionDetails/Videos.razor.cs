/*
 * Renders a "Videos" section with one VideoItem for each video in the list, passing that video's
 * file path to the item.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Frontend.Components.Video;
using Phoenix.Website.Shared.Dtos.Video;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class Videos : ComponentBase
{
    [Parameter]
    public List<VideoDto>? VideoList { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "videos-container");
        __builder.AddAttribute(2, "b-hndqkvlydd");
        __builder.AddMarkupContent(3, "<div class=\"header\" b-hndqkvlydd><h2 class=\"heading-2\" b-hndqkvlydd>Videos</h2></div>\n\t");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "data-list video-column");
        __builder.AddAttribute(6, "b-hndqkvlydd");
        // A null list is accepted and renders just like an empty one: the heading over an empty
        // column.
        if (VideoList != null)
        {
            foreach (var video in VideoList)
            {
                // Only File.Path reaches VideoItem; no other video field is used here.
                __builder.OpenComponent<VideoItem>(7);
                __builder.AddComponentParameter(8, "Video", video.File.Path);
                __builder.CloseComponent();
            }
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
