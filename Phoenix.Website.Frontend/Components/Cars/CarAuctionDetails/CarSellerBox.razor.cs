/*
 * Renders a seller card with two blocks. The first shows the seller's avatar with a star badge
 * beside a "Verified seller" link to the seller's profile page. The second shows a 33 by 33
 * location image beside the seller address, with a fixed "Car location" caption. Every value comes
 * straight from the four string parameters without lookup or formatting, and the component keeps
 * no state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
public class CarSellerBox : ComponentBase
{
	[Parameter] public string? SellerName { get; set; }
	[Parameter] public string? SellerImage { get; set; }
	[Parameter] public string? LocationImage { get; set; }
	[Parameter] public string? SellerAddres { get; set; }
	[Inject] private NavigationManager? NavigationManager { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "car-seller-box");
		__builder.AddAttribute(2, "b-1wm58o1n0r");

		__builder.OpenElement(3, "div");
		__builder.AddAttribute(4, "class", "seller-wrapper");
		__builder.AddAttribute(5, "b-1wm58o1n0r");
		__builder.OpenComponent<CarUser>(6);
		__builder.AddComponentParameter(7, "ClassName", "seller");
		__builder.AddComponentParameter(8, "Image", SellerImage);
		__builder.AddComponentParameter(9, "Badge", "/Assets/Icons/seller-star.svg");
		__builder.AddComponentParameter(10, "IsBadge", true);
		__builder.CloseComponent();
		__builder.AddMarkupContent(11, "\n\t\t");
		__builder.OpenElement(12, "div");
		__builder.AddAttribute(13, "class", "d-flex flex-column");
		__builder.AddAttribute(14, "b-1wm58o1n0r");
		__builder.AddMarkupContent(15, "\n\t\t\tVerified seller:\n\t\t\t");
		__builder.OpenElement(16, "a");
		// The profile link is SellerName appended to "/user/" as it is, e.g. "seller42" gives
		// "/user/seller42". A null name yields "/user/" and an empty link text.
		__builder.AddAttribute(17, "href", "/user/" + SellerName);
		__builder.AddAttribute(18, "class", "user-name-button");
		__builder.AddAttribute(19, "b-1wm58o1n0r");
		__builder.AddContent(20, SellerName);
		__builder.CloseElement();
		__builder.CloseElement();
		__builder.CloseElement();

		__builder.AddMarkupContent(21, "\n\t");
		__builder.OpenElement(22, "div");
		__builder.AddAttribute(23, "class", "location-wrapper");
		__builder.AddAttribute(24, "b-1wm58o1n0r");
		__builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.Image>(25);
		__builder.AddComponentParameter(26, "ClassName", "location");
		// LocationImage is passed on as the image source; the alt text and the 33 by 33 size stay
		// fixed whatever image is given.
		__builder.AddComponentParameter(27, "Src", LocationImage);
		__builder.AddComponentParameter(28, "Alt", "Seller location image");
		__builder.AddComponentParameter(29, "Width", "33");
		__builder.AddComponentParameter(30, "Height", "33");
		__builder.CloseComponent();
		__builder.AddMarkupContent(31, "\n\t\t");
		__builder.OpenElement(32, "div");
		__builder.AddAttribute(33, "class", "d-flex flex-column");
		__builder.AddAttribute(34, "b-1wm58o1n0r");
		__builder.OpenElement(35, "span");
		__builder.AddAttribute(36, "b-1wm58o1n0r");
		// SellerAddres sits above the static caption, so a null or empty address leaves only "Car
		// location" beside the image.
		__builder.AddContent(37, SellerAddres);
		__builder.CloseElement();
		__builder.AddMarkupContent(38, "\n\t\t\tCar location\n\t\t");
		__builder.CloseElement();
		__builder.CloseElement();

		__builder.CloseElement();
	}
}
