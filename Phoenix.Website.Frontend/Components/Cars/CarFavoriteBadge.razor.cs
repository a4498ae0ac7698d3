using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;

namespace Phoenix.Website.Frontend.Components.Cars;

/// <summary>
/// A component for displaying car badge of a favorite.
/// </summary>
public partial class CarFavoriteBadge : ComponentBase
{
	/// <summary>
	/// A property for storing the current listing.
	/// </summary>
	[Parameter]
	public ListingDto Listing { get; set; } = new ListingDto();

	/// <summary>
	/// A property for storing the class.
	/// </summary>
	[Parameter]
	public string? ClassName { get; set; }

	/// <summary>
	/// A property for storing the method to be executed on clicking the component.
	/// </summary>
	[Parameter]
	public EventCallback<bool> OnClick { get; set; }

	/// <summary>
	/// A property for hiding the component.
	/// </summary>
	[Parameter]
	public bool Hidden { get; set; }

	/// <summary>
	/// A property for the alert service component.
	/// </summary>
	[Inject]
	private AlertService AlertService { get; set; } = null!;

	/// <summary>
	/// A property for the user service component.
	/// </summary>
	[Inject]
	private UserService UserService { get; set; } = null!;

	/// <summary>
	/// A property for storing whether the component is selected.
	/// </summary>
	[Parameter]
	public bool IsSelected { get; set; }

	/// <summary>
	/// A property for storing whether the component is hovered.
	/// </summary>
	[Parameter]
	public bool IsHovered { get; set; }

	/// <summary>
	/// A method to handle the click functionality.
	/// </summary>
	private async Task HandleClickAsync()
	{
		// Flipped before the callback so OnClick receives the new selection state, not the
		// previous one.
		IsSelected = !IsSelected;

		// The parent gets the new state. If the parent re-renders this badge, its own IsSelected
		// value replaces this local flip, so the parent has to keep the value it receives here.
		await OnClick.InvokeAsync(IsSelected);
	}
}
