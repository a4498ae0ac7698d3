/*
 * Renders the media part of the sell-your-car form as three sections built in order: a gallery,
 * video links and an optional professional photoshoot. Each input sits inside a FormField that
 * receives a lambda expression pointing at a member of Model.Media, so the shared SubmissionDto
 * supplied by the parent is what the inputs bind to. The gallery's upload component also gets the
 * Key read from the page's query string and the client type it should use. Each private helper
 * opens and closes its own outer div, so the helpers can be reordered without unbalancing the
 * element tree.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Files;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps
{
	public class SellYourCarStepThree : ComponentBase
	{
		/// <summary>
		/// Every FormField expression in this component is rooted at Model.Media, so the parent
		/// must supply a model whose Media member is populated.
		/// </summary>
		[Parameter]
		public SubmissionDto Model { get; set; }

		[Inject]
		protected AlertService AlertService { get; set; }

		/// <summary>
		/// Read from the "key" query-string value of the current URL. It stays an empty string when
		/// that value is absent, and is forwarded unchanged to the photo upload component.
		/// </summary>
		[SupplyParameterFromQuery(Name = "key")]
		public string Key { get; set; } = "";

		/// <summary>
		/// Builds the section and step-content wrappers, then lets the three helpers write into the
		/// open div before both wrappers are closed.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "section");
			builder.AddAttribute(1, "class", "step-container three pt-4");
			builder.AddAttribute(2, "data-testid", "step-four-wrapper");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "step-content");

			RenderGallery(builder);
			// The helpers use separate sequence ranges (10–43, 110–125, 210–234), with 100 and 200
			// for the whitespace between them. This keeps every source location's number distinct,
			// so the renderer's diffing matches frames consistently across renders.
			builder.AddMarkupContent(100, "\n\n\t\t");
			RenderVideos(builder);
			builder.AddMarkupContent(200, "\n\n\t\t");
			RenderPhotography(builder);

			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Emits a heading and two form-grid blocks: an external-link text field, then a file
		/// upload area. The outer div opened here is closed at the method's end.
		/// </summary>
		private void RenderGallery(RenderTreeBuilder builder)
		{
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "sell-your-vehicle-element");
			builder.AddMarkupContent(12,
				"<div class=\"head mb-3\"><h2>Vehicle <span>Gallery</span></h2>\n\t\t\t\t" +
				"<p class=\"p-0 mb-0\">Upload photos of your car</p></div>\n\n\t\t\t");

			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "form-grid pt-0");
			builder.OpenElement(15, "div");
			builder.AddAttribute(16, "class", "form-item span-2");
			builder.OpenComponent<FormField>(17);
			// The cast turns the lambda into an expression tree. FormField receives a description
			// of which member is bound rather than the member's current value.
			builder.AddComponentParameter(18, "Property", (Expression<Func<object>>)(() => Model.Media.UploadedFilesUrl));
			builder.AddComponentParameter(19, "TestId", "uploaded-files-url-input-wrapper");
			// ChildContent is a RenderFragment with its own builder, content, and sequence numbers
			// 21–25 are scoped to that fragment.
			builder.AddAttribute(20, "ChildContent", (RenderFragment)(content =>
			{
				content.AddMarkupContent(21, "<label>Link of externally uploaded photos (Dropbox, Google Drive, etc.)</label>\n\t\t\t\t\t\t");
				content.OpenComponent<TextInput>(22);
				// Requests focus for this field, which is the first input in the step.
				content.AddComponentParameter(23, "AutoFocus", true);
				content.AddComponentParameter(24, "PlaceholderText", "https://");
				content.AddComponentParameter(25, "TestId", "uploaded-files-url-input");
				content.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			builder.AddMarkupContent(26, "\n\n\t\t\t");

			builder.OpenElement(27, "div");
			builder.AddAttribute(28, "class", "form-grid pt-0");
			builder.OpenElement(29, "div");
			builder.AddAttribute(30, "class", "form-item flex-column span-2 gap-0");
			builder.OpenComponent<FormField>(31);
			builder.AddComponentParameter(32, "Property", (Expression<Func<object>>)(() => Model.Media.Images));
			builder.AddComponentParameter(33, "TestId", "upload-photos-input-wrapper");
			builder.AddAttribute(34, "ChildContent", (RenderFragment)(content =>
			{
				content.AddMarkupContent(35, "<label>Please submit a few clear photos of your car</label>\n\t\t\t\t\t\t");
				content.OpenElement(36, "div");
				content.AddAttribute(37, "class", "file-area-wrapper");
				content.OpenComponent<MultipleFilesInput>(38);
				// Passes the query-string Key as it stands, including the empty-string default.
				content.AddComponentParameter(39, "Key", Key);
				// The client is passed as a Type, not as an instance.
				content.AddComponentParameter(40, "ClientType", typeof(SellYourCarClient));
				content.AddComponentParameter(41, "TestId", "vehicle-photos");
				// A single comma-separated string listing five extensions, covering both image and
				// document formats.
				content.AddComponentParameter(42, "AcceptedFiles", ".jpeg, .jpg, .png, .txt, .pdf");
				content.AddComponentParameter(43, "IsCarGallery", true);
				content.CloseComponent();
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			// Closes the sell-your-vehicle-element div opened at the top; the two form-grid blocks
			// were already closed by their own CloseElement pairs.
			builder.CloseElement();
		}

		/// <summary>
		/// Emits the video section: a heading and one FormField bound to Model.Media.Videos that
		/// wraps a URL list input. Its outer div is closed at the end.
		/// </summary>
		private void RenderVideos(RenderTreeBuilder builder)
		{
			builder.OpenElement(110, "div");
			builder.AddAttribute(111, "class", "sell-your-vehicle-element pt-4");
			builder.AddMarkupContent(112,
				"<div class=\"head mb-3\"><h2>Vehicle <span>Videos</span></h2>\n\t\t\t\t" +
				"<p class=\"p-0 mb-0\">Link videos of your car</p></div>\n\t\t\t");

			builder.OpenElement(113, "div");
			builder.AddAttribute(114, "class", "form-grid pt-0");
			builder.OpenElement(115, "div");
			builder.AddAttribute(116, "class", "form-item span-2");
			builder.OpenComponent<FormField>(117);
			builder.AddComponentParameter(118, "Property", (Expression<Func<object>>)(() => Model.Media.Videos));
			builder.AddComponentParameter(119, "ClassName", "span-2");
			builder.AddComponentParameter(120, "TestId", "video-link-input-wrapper");
			builder.AddAttribute(121, "ChildContent", (RenderFragment)(content =>
			{
				content.AddMarkupContent(122, "<label>Video link (YouTube, Vimeo, etc.)</label>\n\t\t\t\t\t\t");
				content.OpenComponent<URLListInput>(123);
				content.AddComponentParameter(124, "PlaceHolderText", "https://");
				content.AddComponentParameter(125, "TestId", "video-link-input");
				content.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
		}

		/// <summary>
		/// Emits the photoshoot section: a heading and a yes/no ButtonSelect inside a FormField
		/// bound to Model.Media.ScheduleProfessionalPhotography.
		/// </summary>
		private void RenderPhotography(RenderTreeBuilder builder)
		{
			builder.OpenElement(210, "div");
			builder.AddAttribute(211, "class", "sell-your-vehicle-element pt-4");
			builder.AddMarkupContent(212,
				"<div class=\"head mb-3\"><h2>Professional <span>Photography</span></h2>\n        \t\t" +
				"<p class=\"p-0 mb-0\">Get help from a professional photographer to present your car in the best light</p></div>\n        \t");

			builder.OpenElement(213, "div");
			builder.AddAttribute(214, "class", "form-grid pt-0");
			builder.OpenElement(215, "div");
			builder.AddAttribute(216, "class", "form-item span-2");
			builder.OpenComponent<FormField>(217);
			builder.AddComponentParameter(218, "Property", (Expression<Func<object>>)(() => Model.Media.ScheduleProfessionalPhotography));
			builder.AddComponentParameter(219, "ClassName", "span-2");
			builder.AddComponentParameter(220, "TestId", "professional-photography-select-wrapper");
			builder.AddAttribute(221, "ChildContent", (RenderFragment)(content =>
			{
				content.AddMarkupContent(222, "<label class=\"mb-3\">Would you like to schedule a professional photoshoot for an additional $700? This service is already included in the Premium package.</label>\n\t\t\t\t        ");
				content.OpenComponent<ButtonSelect<bool>>(223);
				// After a choice is made, the callback only calls StateHasChanged, which
				// re-renders this component. The callback itself writes nothing to the model.
				content.AddComponentParameter(224, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<bool>>(this, StateHasChanged));
				// The options fragment lists "No" (false) before "Yes" (true), and the buttons
				// appear in that order.
				content.AddAttribute(225, "ChildContent", (RenderFragment)(options =>
				{
					options.OpenComponent<Option<bool>>(226);
					options.AddComponentParameter(227, "Value", false);
					options.AddComponentParameter(228, "Text", "No");
					options.AddComponentParameter(229, "TestId", "no-professional-photography");
					options.CloseComponent();
					options.AddMarkupContent(230, "\n\t\t\t\t\t        ");
					options.OpenComponent<Option<bool>>(231);
					options.AddComponentParameter(232, "Value", true);
					options.AddComponentParameter(233, "Text", "Yes");
					options.AddComponentParameter(234, "TestId", "yes-professional-photography");
					options.CloseComponent();
				}));
				content.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
		}
	}
}
