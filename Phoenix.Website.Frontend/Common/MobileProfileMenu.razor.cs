/*
 * Signs the user out by one of two paths, chosen by a shared feature flag: under single sign-on, a
 * full-page redirect to the logout URL taken from the claims; otherwise a user-service sign-out,
 * then navigation home.
 */
using Microsoft.AspNetCore.Components;
using System.Net;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Settings;

namespace Phoenix.Website.Frontend.Common;

public partial class MobileProfileMenu : ComponentBase
{
	#region Parameters

	[Parameter]
	public string ClassName { get; set; } = "";

	[Parameter]
	public ProfileSummaryDto ProfileSummary { get; set; } = new();

	[Parameter]
	public EventCallback OnProfileBtnClick { get; set; }

	#endregion

	#region Injections

	[Inject]
	protected NavigationManager NavigationManager { get; set; } = null!;

	[Inject]
	protected SharedSettings SharedSettings { get; set; } = null!;

	[Inject]
	protected BffClient BffClient { get; set; } = null!;

	[Inject]
	protected AlertService AlertService { get; set; } = null!;

	[Inject]
	protected UserService UserService { get; set; } = null!;

	#endregion
	private async Task SignOut()
	{
		if (SharedSettings.Features.SingleSignOn)
		{
			var claims = await BffClient.GetClaimsAsync();
			// First throws if no claim has this type, so sign-out fails without a logout URL.
			var logoutUrl = claims.First(c => c.Type == "bff:logout_url").Value;

			// The '&' means the logout URL must already hold a query string; true forces a full
			// browser load.
			NavigationManager.NavigateTo(logoutUrl + "&returnUrl=" + WebUtility.UrlEncode("/"), true);
			return;
		}

		var result = await UserService.SignOutAsync();
		// Failure comes back as a non-null Exception on the result, and the user stays on the
		// page.
		if (result.Exception != null)
		{
			AlertService.Add(AlertType.Error, "Something went wrong, please try again later.");
			return;
		}

		NavigationManager.NavigateTo("/");
	}
}
