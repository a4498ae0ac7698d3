/*
 * Renders one listing image as a link holding a scaled thumbnail, keeps the full image path in
 * data-src, and reports clicks to the parent through OnClick with the image itself.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class LightGalleryImage : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // This is computed on every render from Image.Path, so a new Image parameter updates the
        // thumbnail and data-src together.
        var thumbnail = ImageUtility.GetScaledImage(Image.Path, 400, 400, 80, "");

        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "class", ClassName);
        builder.AddAttribute(2, "data-src", Image.Path);
        builder.AddAttribute(3, "data-sub-html", "#imageTagButtons");
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));

        builder.OpenElement(5, "img");
        builder.AddAttribute(6, "alt", Image.AltText);
        builder.AddAttribute(7, "src", thumbnail);
        builder.CloseElement();

        builder.CloseElement();
    }

    [Parameter] public required ListingImageDto Image { get; set; }

    [Parameter] public EventCallback<ListingImageDto> OnClick { get; set; }

    private async Task HandleClickAsync()
    {
        // The clicked ListingImageDto is passed back, so a single parent handler can serve many
        // images. If no handler is bound, invoking does nothing.
        await OnClick.InvokeAsync(Image);
    }

    [Parameter] public string ClassName { get; set; } = "";
}
