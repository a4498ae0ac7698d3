/*
 * Renders a press-mention card: a top block with the outlet name, a heading and a subtitle. Below
 * it sits a 'Read more' link to the article, which opens in a new tab or window. All text comes
 * from optional string parameters and is added as text content, not as markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Press;

public class PressBox : ComponentBase
{
	[Parameter] public string? ClassName { get; set; }

	[Parameter] public string? PressName { get; set; }

	[Parameter] public string? Title { get; set; }

	[Parameter] public string? SubTitle { get; set; }

	[Parameter] public string? PressLink { get; set; }
	
	/// <summary>
	/// Defaults to English and becomes the card's lang attribute.
	/// </summary>
	[Parameter]
	public string? Lang { get; set; } = "en";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		// ClassName is appended after a space; a null ClassName concatenates as empty, giving
		// 'press-box ' with only the base class.
		builder.AddAttribute(1, "class", "press-box " + ClassName);
		builder.AddAttribute(2, "lang", Lang);

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "top");
		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "press-name");
		builder.AddContent(7, PressName);
		builder.CloseElement();
		builder.AddMarkupContent(8, "\n\t\t");
		builder.OpenElement(9, "h3");
		builder.AddContent(10, Title);
		builder.CloseElement();
		builder.AddMarkupContent(11, "\n\t\t");
		builder.OpenElement(12, "p");
		builder.AddContent(13, SubTitle);
		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(14, "\n\t");
		builder.OpenElement(15, "a");
		builder.AddAttribute(16, "href", PressLink);
		builder.AddAttribute(17, "target", "_blank");
		builder.AddAttribute(18, "class", "base-button dark");
		builder.AddContent(19, "Read more");
		builder.CloseElement();

		builder.CloseElement();
	}
}
