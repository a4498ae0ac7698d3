/*
 * Handles the email-verification link. It shows a loading screen, then reads the token from the
 * query string after the first render, asks AuthClient to validate it, raises a success or error
 * alert through AlertService and sends the user to the home page. The page renders only in
 * WebAssembly with prerendering off, so OnAfterRenderAsync, where all the work happens, runs in
 * the browser. IsTokenValid is the only state shared between rendering and the after-render step.
 */
using System.Collections.Specialized;
using System.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Pages;

[Route("/email-verification")]
[EmailVerificationLoadingPage.WebAssemblyRenderModeAttribute]
public class EmailVerificationLoadingPage : ComponentBase
{
	[Inject]
	private NavigationManager NavigationManager { get; set; } = null!;
	
	[Inject]
	protected AuthClient AuthClient { get; set; } = null!;
	
	[Inject]
	protected AlertService AlertService { get; set; } = null!;

	public SignDialogStep StartingStep { get; set; }

	private string _emailValidationToken = null!;

	private bool IsTokenValid { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => {
			title.AddContent(2, "EVTARO Cars | Email Verification");
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(3, "\n\n");

		builder.OpenComponent<HeadContent>(4);
		builder.AddAttribute(5, "ChildContent", (RenderFragment)(head => {
			head.AddMarkupContent(6,
				"<meta property=\"og:title\" content=\"EVTARO Cars | Email Verification\">\n" +
				"<meta property=\"og:description\" content=\"EVTARO Cars | Email Verification\">\n" +
				"<meta name=\"description\" content=\"EVTARO Cars | Email Verification\">\n" +
				"<meta property=\"og:site_name\" content=\"EVTARO Cars\">\n");
			head.OpenElement(7, "meta");
			head.AddAttribute(8, "property", "og:url");
			head.AddAttribute(9, "content", NavigationManager.Uri);
			head.CloseElement();
			head.AddMarkupContent(10, "\n<meta property=\"og:type\" content=\"website\">\n");
			head.OpenElement(11, "meta");
			head.AddAttribute(12, "property", "og:image");
			head.AddAttribute(13, "content", NavigationManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
			head.CloseElement();
			head.AddMarkupContent(14,
				"\n<meta name=\"robots\" content=\"noindex, nofollow\">\n" +
				"<link href=\"https://sbxcars.example/email-verification\" rel=\"canonical\">");
		}));
		builder.CloseComponent();

		// IsTokenValid is set inside OnAfterRenderAsync, which does not start a re-render by
		// itself, so the loader stays visible until navigation replaces the page.
		if (!IsTokenValid) {
			builder.AddMarkupContent(15,
				"<div id=\"app\"><div class=\"loading-progress\">" +
				"<img src=\"Assets/Logos/evtaro-cars-full-2024-black.svg\" width=\"100\" height=\"100\" alt=\"Loading app...\"></div>\n" +
				"<div class=\"loading-progress-text\"></div></div>");
		}
	}

	protected override async Task OnAfterRenderAsync(bool firstRender) {
		// This guard makes the token validate once per component instance rather than after every
		// later render.
		if (firstRender) {
			var uri = new Uri(NavigationManager.Uri);
			NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
			// Get returns null when the token parameter is absent, as in
			// "/email-verification?x=1", and returns an empty string for "?token=". The check
			// below treats both as invalid.
			_emailValidationToken = query.Get("token")!;

			if (string.IsNullOrEmpty(_emailValidationToken)) {
				AlertService.Add(AlertType.Error, "Invalid token.");
				NavigationManager.NavigateTo("/", false, false);
			}
			else {
				var validationResult = await AuthClient.ValidateEmailAsync(_emailValidationToken);
				// Any exception on the result counts as a failed verification and shows the same
				// message as a missing token.
				if (validationResult.Exception != null) {
					AlertService.Add(AlertType.Error, "Invalid token.");
					NavigationManager.NavigateTo("/", false, false);
				}
				else {
					AlertService.Add(AlertType.Success, "Your email has been verified successfully!");
					NavigationManager.NavigateTo("/", false, false);
					IsTokenValid = true;
				}
			}
		}
	}

	private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
	{
		/// <summary>
		/// Passing false turns prerendering off, so the server does not render this page before the
		/// WebAssembly runtime takes over.
		/// </summary>
		public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
	}
}
