using Microsoft.AspNetCore.Components;
using Phoenix.Common.Enums;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Utility;

namespace Phoenix.Website.Frontend.Components.Cars;

public partial class CarBadge : ComponentBase
{
	/// <summary>
	/// A property for the context label of the badge.
	/// </summary>
	[Parameter]
	public string? Label { get; set; }

	/// <summary>
	/// A property for storing additional text of the badge.
	/// </summary>
	[Parameter]
	public string Text { get; set; } = "";

	/// <summary>
	/// A property for storing the test ID of the badge.
	/// </summary>
	[Parameter]
	public string? TestId { get; set; }

	/// <summary>
	/// A property for storing the time of the listing.
	/// </summary>
	[Parameter]
	public DateTime? Time { get; set; }

	/// <summary>
	/// A property for storing the subtext of the badge.
	/// </summary>
	[Parameter]
	public string? Subtext { get; set; }

	/// <summary>
	/// A property for storing the icon.
	/// </summary>
	[Parameter]
	public string? Icon { get; set; }

	/// <summary>
	/// A property for the class name of the component.
	/// </summary>
	[Parameter]
	public string? ClassName { get; set; }

	/// <summary>
	/// A property for hiding the image.
	/// </summary>
	[Parameter]
	public bool HiddenImage { get; set; }

	/// <summary>
	/// A property for the listing ID.
	/// </summary>
	[Parameter]
	public long ListingId { get; set; }
}
