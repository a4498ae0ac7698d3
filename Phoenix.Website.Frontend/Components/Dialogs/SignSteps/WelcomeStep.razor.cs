using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Dialogs.SignSteps;

/// <summary>
/// A component for the welcome step of the sign up dialog.
/// </summary>
public partial class WelcomeStep : ComponentBase
{
	/// <summary>
	/// A property for storing the method that should be executed once the button is clicked.
	/// </summary>
	[Parameter]
	public EventCallback OnProcessClicked { get; set; }

	/// <summary>
	/// A property for storing the method that should be executed once the sign up dialog is closed.
	/// </summary>
	[Parameter]
	public EventCallback CloseWelcomeDialog { get; set; }

	/// <summary>
	/// A property for storing the NavigationManager service.
	/// </summary>
	[Inject]
	private NavigationManager NavigationManager { get; set; } = null!;

	/// <summary>
	/// A method for storing the logic during a click on the sell button.
	/// </summary>
	/// <returns>Represents the asynchronous operation.</returns>
	private async Task HandleButtonClickSellAsync()
	{
		// Awaiting the close first lets the dialog's close callback finish before the route
		// changes.
		await CloseWelcomeDialog.InvokeAsync();
		// forceLoad false keeps this a client-side navigation. replace false adds a history entry,
		// so Back returns here.
		NavigationManager.NavigateTo("/sell-your-vehicle", forceLoad: false, replace: false);
	}

	/// <summary>
	/// A method for storing the logic during a click on the home button.
	/// </summary>
	/// <returns>Represents the asynchronous operation.</returns>
	private async Task HandleButtonClickHomeAsync()
	{
		// Home only closes the dialog and does not navigate, so the user stays on the current
		// page.
		await CloseWelcomeDialog.InvokeAsync();
	}
}
