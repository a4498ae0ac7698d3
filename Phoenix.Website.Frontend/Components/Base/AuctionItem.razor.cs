/*
 * Renders a clickable tile. The outer div carries the caller's style, class and test id, and
 * forwards clicks anywhere on it to OnClick. Inside are an optional 60×60 Image and a text block
 * holding Text, an optional sub-text span and any child content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Base
{
	public class AuctionItem : ComponentBase
	{
		[Parameter]
		public RenderFragment ChildContent { get; set; }

		[Parameter]
		public EventCallback OnClick { get; set; }

		[Parameter]
		public string ClassName { get; set; }

		[Parameter]
		public string SubClassName { get; set; }

		[Parameter]
		public string Image { get; set; }

		[Parameter]
		public bool ImageHidden { get; set; }

		[Parameter]
		public string Symbol { get; set; }

		[Parameter]
		public string Text { get; set; }

		[Parameter]
		public string DateText { get; set; }

		[Parameter]
		public string HourText { get; set; }

		[Parameter]
		public string TestId { get; set; }

		[Parameter]
		public string Style { get; set; } = "";

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Sequence numbers are fixed literals for each source position, so Blazor's diff can
			// match elements between renders even when the optional branches below are skipped.
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "style", Style);
			// A null ClassName concatenates as empty, which leaves "image-with-text " as the
			// class.
			builder.AddAttribute(2, "class", "image-with-text " + ClassName);
			builder.AddAttribute(3, "data-testid", TestId);
			builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));

			// The image is skipped when the source is null, empty or whitespace, and Text doubles
			// as its alt text.
			if (!string.IsNullOrWhiteSpace(this.Image))
			{
				builder.OpenComponent<Image>(6);
				builder.AddComponentParameter(7, "Src", this.Image);
				builder.AddComponentParameter(8, "Alt", Text);
				builder.AddComponentParameter(9, "Width", "60");
				builder.AddComponentParameter(10, "Height", "60");
				builder.AddComponentParameter(11, "Hidden", ImageHidden);
				builder.CloseComponent();
			}

			builder.OpenElement(12, "div");
			builder.AddAttribute(13, "class", "text-wrapper");
			builder.AddAttribute(14, "data-testid", "text-wrapper");
			builder.AddContent(16, Text);

			// Only a null DateText suppresses the sub-text block; an empty string still renders an
			// empty span.
			if (DateText != null)
			{
				builder.OpenElement(17, "div");
				builder.AddAttribute(18, "class", "sub-text-wrapper");
				builder.OpenElement(20, "span");
				builder.AddAttribute(21, "data-testid", "count");
				builder.AddAttribute(22, "class", "sub-text " + SubClassName);
				builder.AddContent(24, DateText);
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.AddContent(25, ChildContent);
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
