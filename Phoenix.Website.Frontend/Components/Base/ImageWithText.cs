/*
 * Renders a clickable wrapper holding an optional Image component and a text block, with an
 * optional symbol span before the text and a sub-text below it. The image appears only for a
 * non-blank path, with Text as its alt and ImageHidden passed as Hidden.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Base
{
	/// <summary>
	/// An optional image beside a text, with a symbol before the text and a sub text below it.
	/// </summary>
	public class ImageWithText : ComponentBase
	{
		[Parameter] public string? ClassName { get; set; }
		[Parameter] public string? Style { get; set; }
		[Parameter] public string? TestId { get; set; }
		[Parameter] public string? Image { get; set; }
		[Parameter] public bool ImageHidden { get; set; }
		[Parameter] public string? Symbol { get; set; }
		[Parameter] public string? Text { get; set; }
		[Parameter] public string? SubText { get; set; }
		[Parameter] public EventCallback OnClick { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "style", Style);
			// ClassName is appended after a space; a null ClassName leaves just "image-with-text
			// ".
			builder.AddAttribute(2, "class", "image-with-text " + ClassName);
			builder.AddAttribute(3, "data-testid", TestId);
			// The wrapper's click forwards to OnClick; with no delegate set, clicking does
			// nothing.
			builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));

			// Whitespace-only paths count as no image, while Symbol and SubText below are skipped
			// only when null or empty.
			if (!string.IsNullOrWhiteSpace(Image))
			{
				builder.OpenComponent<Image>(5);
				builder.AddComponentParameter(6, "Src", Image);
				builder.AddComponentParameter(7, "Alt", Text);
				builder.AddComponentParameter(8, "Hidden", ImageHidden);
				builder.CloseComponent();
			}

			builder.OpenElement(9, "div");
			builder.AddAttribute(10, "class", "text-wrapper");
			builder.AddAttribute(11, "data-testid", "text-wrapper");

			if (!string.IsNullOrEmpty(Symbol))
			{
				builder.OpenElement(12, "span");
				builder.AddAttribute(13, "class", "symbol");
				builder.AddContent(14, Symbol);
				builder.CloseElement();
			}

			builder.AddContent(15, Text);

			if (!string.IsNullOrEmpty(SubText))
			{
				builder.OpenElement(16, "div");
				builder.AddAttribute(17, "class", "sub-text-wrapper");
				builder.OpenElement(18, "span");
				builder.AddAttribute(19, "class", "sub-text");
				// The sub-text carries the test id "count".
				builder.AddAttribute(20, "data-testid", "count");
				builder.AddContent(21, SubText);
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
