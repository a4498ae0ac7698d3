/*
 * Balloon that shows a public user's info. Its IsVisible setter re-renders only when the value
 * changes. A click navigates to the user's profile path, built from the username, and does nothing
 * when no user is set.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Components.Dropdowns;

public partial class UserInfoBalloon : ComponentBase
{
	private bool isVisible;
	
	[Parameter] public bool IsVisible
	{
		get => isVisible;
		set
		{
			if (value == isVisible)
			{
				return;
			}

			isVisible = value;

			StateHasChanged();
		}
	}

	[Parameter] public string ClassName { get; set; } = "";
	[Parameter] public PublicUserDto UserDto { get; set; } = null!;
	[Inject] protected UserService UserService { get; set; } = null!;
	[Inject] protected NavigationManager NavigationManager { get; set; } = null!;
	private bool IsBusy { get; set; }
	

	private void HandleClick()
	{
		if (UserDto is null)
		{
			return;
		}
		
		NavigationManager.NavigateTo($"/user/{UserDto.Username}");
	}
}
