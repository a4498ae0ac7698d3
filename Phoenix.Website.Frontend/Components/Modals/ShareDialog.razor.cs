/*
 * Renders a share dialog inside the shared DialogFrame. Its buttons either copy the current page
 * address or open a Facebook, Twitter or Reddit share window for it. Each handler reads
 * NavManager.Uri at click time. It then either calls the browser clipboard or builds a
 * query-string URL and opens it through JavaScript interop.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Shared.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Components.Modals
{
	public class ShareDialog : Phoenix.Base.Frontend.Components.Dialogs.Dialog
	{
		[Parameter]
		public EventCallback ModalOk { get; set; }

		[Parameter]
		public EventCallback ModalCancel { get; set; }

		[Parameter]
		public EventCallback OnBid { get; set; }
		
		[Inject]
		private IJSRuntime JSRuntime { get; set; }

		[Inject]
		private NavigationManager NavManager { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Passed to DialogFrame as its Body, so the frame renders it and this component does
			// not.
			RenderFragment body = content =>
			{
				content.AddMarkupContent(0, "<div class=\"title-wrapper\"><h3>Share this car</h3>\n\t\t<p>Share this car to your friends</p></div>\n\t");
				content.OpenElement(1, "div");
				content.AddAttribute(2, "class", "social-wrapper");
				// Base sequences are ten apart and AddShareButton uses base through base+4, so the
				// four buttons use 10 to 14, 20 to 24, 30 to 34 and 40 to 44 and never overlap.
				AddShareButton(content, 10, "social", "/Assets/Icons/copy-link.svg", "Copy link", Copy);
				AddShareButton(content, 20, "social", "/Assets/Icons/Social/facebook.svg", "Share on Facebook", ShareFB);
				AddShareButton(content, 30, "social icon-white", "/Assets/Icons/Social/twitter-x.svg", "Share on Twitter", ShareTwitter);
				AddShareButton(content, 40, "social", "/Assets/Icons/Social/reddit.svg", "Share on Reddit", ShareReddit);
				content.CloseElement();
			};

			builder.OpenComponent<DialogFrame>(0);
			builder.AddComponentParameter(1, "For", this);
			builder.AddComponentParameter(2, "Size", default(DialogSize));
			builder.AddAttribute(3, "Body", body);
			builder.CloseComponent();
		}

		private void AddShareButton(RenderTreeBuilder builder, int sequence, string className, string image, string text, Func<Task> onClick)
		{
			builder.OpenComponent<Button>(sequence);
			builder.AddComponentParameter(sequence + 1, "ClassName", className);
			builder.AddComponentParameter(sequence + 2, "Image", image);
			builder.AddComponentParameter(sequence + 3, "Text", text);
			builder.AddComponentParameter(sequence + 4, "OnClick", EventCallback.Factory.Create(this, onClick));
			builder.CloseComponent();
		}
		
		protected override void Hide()
		{
			// Visibility is cleared before the base Hide runs, so the base logic already sees the
			// dialog as hidden.
			IsVisible = false;
			base.Hide();
		}

		private async Task Copy()
		{
			// Writes the current page URL to the browser clipboard through JS interop.
			await JSRuntime.InvokeVoidAsync("navigator.clipboard.writeText", NavManager.Uri);
		}

		private async Task ShareFB()
		{
			await ShareAsync("https://www.facebook.com/sharer/sharer.php", new Dictionary<string, string>()
			{
				{ "u", NavManager.Uri },
				{ "display", "popup" }
			});
		}

		private async Task ShareTwitter()
		{
			// Twitter gets a single text parameter, with the page URL added after the message and
			// one space between them.
			await ShareAsync("https://twitter.com/intent/tweet", new Dictionary<string, string>()
			{
				{ "text", "Check out this new vehicle from EVTARO Cars " + NavManager.Uri }
			});
		}

		private async Task ShareReddit()
		{
			await ShareAsync("https://www.reddit.com/submit", new Dictionary<string, string>()
			{
				{ "url", NavManager.Uri },
				{ "title", "Check out this new vehicle from EVTARO Cars" }
			});
		}

		private async Task ShareAsync(string url, Dictionary<string, string> parameters)
		{
			// The shared helper joins the parameters onto the base URL, for example u and display
			// for Facebook. The result is then opened with window.open.
			url = HttpUtility.GetUrlWithParameters(url, parameters);
			await JSRuntime.InvokeVoidAsync("window.open", url);
		}
	}
}
