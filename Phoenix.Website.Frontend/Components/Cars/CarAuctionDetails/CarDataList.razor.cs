/*
 * Renders a horizontal strip of CarBadge components that sum up a listing: mileage with its unit,
 * power, brakes, engine, exterior and interior condition, suspension and the time left in the
 * auction. All values come from Listing.Public. The only other input is TimerService.Now, which is
 * read once per render, so the countdown badge changes only when the component re-renders. Each
 * badge gets an icon path and a text, and only the mileage badge also gets a subtext.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using System.Globalization;
namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
public class CarDataList : ComponentBase
{
	[Parameter] public required ListingDto Listing { get; set; }
	/// <summary>
	/// Supplies the current time for the countdown badge and is not read anywhere else in this
	/// component.
	/// </summary>
	[Inject] public TimerService TimerService { get; set; }
	/// <summary>
	/// Appended after the fixed "car-data-list" class, so with the empty default the class
	/// attribute ends in a trailing space.
	/// </summary>
	[Parameter] public string ClassName { get; set; } = "";
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "car-data-list " + ClassName);
		// Scope attribute that ties this div to the component's isolated CSS.
		__builder.AddAttribute(2, "b-wwlfos4fgc");
		__builder.OpenComponent<CarBadge>(3);
		__builder.AddComponentParameter(4, "Icon", (object)"/Assets/Icons/speedometer.svg");
		// Groups thousands with commas under the invariant culture, whatever the user's locale,
		// e.g. 123456 becomes "123,456". With the "#,#" pattern a value of 0 yields an empty
		// string.
		__builder.AddComponentParameter(5, "Text", (object)RuntimeHelpers.TypeCheck<string>(Listing.Public.Usage.Value.ToString("#,#", (IFormatProvider)CultureInfo.InvariantCulture)));
		// The unit's ToString text is shown as the subtext beside the formatted number.
		__builder.AddComponentParameter(6, "Subtext", (object)RuntimeHelpers.TypeCheck<string>(Listing.Public.Usage.Unit.ToString()));
		__builder.CloseComponent();
		__builder.AddMarkupContent(7, "\n	");
		__builder.OpenComponent<CarBadge>(8);
		__builder.AddComponentParameter(9, "Icon", (object)"/Assets/Icons/engine-motor.svg");
		__builder.AddComponentParameter(10, "Text", (object)RuntimeHelpers.TypeCheck<string>(Listing.Public.Power));
		__builder.CloseComponent();
		__builder.AddMarkupContent(11, "\n	");
		__builder.OpenComponent<CarBadge>(12);
		__builder.AddComponentParameter(13, "Icon", (object)"/Assets/Icons/engine-motor.svg");
		__builder.AddComponentParameter(14, "Text", (object)RuntimeHelpers.TypeCheck<string>(Listing.Public.Brakes));
		__builder.CloseComponent();
		__builder.AddMarkupContent(15, "\n	");
		__builder.OpenComponent<CarBadge>(16);
		__builder.AddComponentParameter(17, "Icon", (object)"/Assets/Icons/engine-motor.svg");
		__builder.AddComponentParameter(18, "Text", (object)RuntimeHelpers.TypeCheck<string>(Listing.Public.Engine));
		__builder.CloseComponent();
		__builder.AddMarkupContent(19, "\n	");
		__builder.OpenComponent<CarBadge>(20);
		__builder.AddComponentParameter(21, "Icon", (object)"/Assets/Icons/wrench.svg");
		// The raw condition value gets a fixed suffix, e.g. "Good" becomes "Good Exterior"; the
		// interior badge below follows the same pattern.
		__builder.AddComponentParameter(22, "Text", (object)RuntimeHelpers.TypeCheck<string>(Listing.Public.Exterior + " Exterior"));
		__builder.CloseComponent();
		__builder.AddMarkupContent(23, "\n	");
		__builder.OpenComponent<CarBadge>(24);
		__builder.AddComponentParameter(25, "Icon", (object)"/Assets/Icons/wrench.svg");
		__builder.AddComponentParameter(26, "Text", (object)RuntimeHelpers.TypeCheck<string>(Listing.Public.Interior + " Interior"));
		__builder.CloseComponent();
		__builder.AddMarkupContent(27, "\n	");
		__builder.OpenComponent<CarBadge>(28);
		__builder.AddComponentParameter(29, "Icon", (object)"/Assets/Icons/steering-wheel.svg");
		__builder.AddComponentParameter(30, "Text", (object)RuntimeHelpers.TypeCheck<string>(Listing.Public.Suspension));
		__builder.CloseComponent();
		__builder.AddMarkupContent(31, "\n	");
		__builder.OpenComponent<CarBadge>(32);
		__builder.AddComponentParameter(33, "Icon", (object)"/Assets/Icons/calendar-card.svg");
		// The remaining time is the auction's actual end minus TimerService.Now, turned into
		// readable text by TimeUtility.ToHumanFormat.
		__builder.AddComponentParameter(34, "Text", (object)RuntimeHelpers.TypeCheck<string>(Phoenix.Base.Shared.Utility.TimeUtility.ToHumanFormat(Listing.Public.Auction.ActualEndTime - TimerService.Now, true)));
		__builder.CloseComponent();
		__builder.CloseElement();
	}
}
