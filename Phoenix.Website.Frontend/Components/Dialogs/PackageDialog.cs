/*
 * Renders a static information dialog with a header holding a logo and a close button, and a body
 * listing business hours, three phone contacts and an email link. All body content below the
 * heading lines is emitted as one literal markup string assembled from PhoneBlock calls. The close
 * button only hides the dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components;
using Phoenix.Base.Frontend.Components.Dialogs;

namespace Phoenix.Website.Frontend.Components.Dialogs
{
	public class PackageDialog : Dialog
	{
		/// <summary>
		/// Added as a bare attribute on every tag this class writes as literal markup.
		/// </summary>
		private const string ScopeId = "b-nv2k8q7jm3";

		protected override void BuildRenderTree ( RenderTreeBuilder builder )
		{
			builder.OpenComponent<DialogFrame>(0);
			builder.AddComponentParameter(1, "For", (BaseDialog)this);
			builder.AddComponentParameter(2, "Header", (RenderFragment)BuildHeader);
			builder.AddComponentParameter(12, "Body", (RenderFragment)BuildBody);
			builder.CloseComponent();
		}

		private void BuildHeader ( RenderTreeBuilder builder )
		{
			builder.AddMarkupContent(3, $"<div {ScopeId}></div>");

			builder.OpenComponent<Image>(4);
			builder.AddComponentParameter(5, "Src", "/Assets/Logos/evtaro-cars-full-2024.svg");
			builder.CloseComponent();

			builder.OpenComponent<Button>(7);
			builder.AddComponentParameter(8, "TestId", "close-dialog-button");
			builder.AddComponentParameter(9, "Image", "/Assets/Icons/delete.svg");
			builder.AddComponentParameter(10, "ClassName", "close");
			builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create(this, HandleClose));
			builder.CloseComponent();
		}

		private void BuildBody ( RenderTreeBuilder builder )
		{
			builder.AddMarkupContent(13, $"<h2 class=\"heading-2 mb-2\" {ScopeId}>White Glove service only</h2>");
			builder.AddMarkupContent(14, $"<p class=\"mb-0\" {ScopeId}>Business hours:</p>");
			builder.AddMarkupContent(15, $"<p class=\"mb-4\" {ScopeId}>(Monday-Friday)</p>");
			// The whole contact section is a single markup fragment, so it is not diffed piece by
			// piece and cannot contain components or bound event handlers.
			builder.AddMarkupContent(16,
				$"<div class=\"row justify-content-center\" {ScopeId}><div class=\"col-xl-7\" {ScopeId}>"
				+ PhoneBlock("9AM - 6PM (PST-US)", "+15550100100", "+1 555-010-0100")
				+ PhoneBlock("9AM - 6PM (GMT-UK)", "+442079460018", "+44 20 7946 0018")
				+ PhoneBlock("9AM - 6PM (UTC-Dubai)", "+97140000100", "+971 4 000 0100")
				+ $"<div class=\"email-bg\" {ScopeId}>Email: <a href=\"mailto:wg@dealer.example\" {ScopeId}>wg@dealer.example</a></div>"
				+ "</div></div>");
		}

		/// <summary>
		/// Builds one phone entry. The hours value becomes the heading, tel becomes the tel: link
		/// target and display becomes the visible link text. All three are inserted unencoded, and
		/// every call here passes literal strings.
		/// </summary>
		private static string PhoneBlock ( string hours, string tel, string display )
		{
			return $"<div class=\"phone\" {ScopeId}><div class=\"right\" {ScopeId}><h3 class=\"heading-3\" {ScopeId}>{hours}</h3>"
				+ $"<p {ScopeId}>Phone: <a href=\"tel:{tel}\" {ScopeId}>{display}</a></p></div></div>";
		}

		/// <summary>
		/// Only sets IsVisible to false.
		/// </summary>
		private void HandleClose ()
		{
			IsVisible = false;
		}
	}
}
