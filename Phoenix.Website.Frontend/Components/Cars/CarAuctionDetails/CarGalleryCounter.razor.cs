/*
 * Declares the parameters of a gallery counter: an optional CSS class, image and video counts
 * passed as display strings, and separate click callbacks for the image count, the video count and
 * the whole element.
 */
using Microsoft.AspNetCore.Components;
namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
public partial class CarGalleryCounter : ComponentBase
{
	[Parameter] public string? ClassName { get; set; }
	[Parameter] public string? ImageCounter { get; set; }
	[Parameter] public string? VideoCounter { get; set; }
	[Parameter] public EventCallback OnImageCountClick { get; set; }
	[Parameter] public EventCallback OnVideoCountClick { get; set; }
	[Parameter] public EventCallback OnClick { get; set; }
}
