/*
 * Renders a user chip with an image area followed by an optional text block. The image area holds
 * either the avatar or the initials, plus an optional badge icon. Each optional piece appears only
 * when its parameter is set: Image non-null, IsBadge true, Text non-null, and SubText only inside
 * a present Text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Cars;

public class CarUser : ComponentBase
{
	[Parameter]
	public string? ClassName { get; set; }
    
	[Parameter]
	public string? Image { get; set; }
    
	[Parameter]
	public bool IsBadge { get; set; }
    
	[Parameter]
	public string? Badge { get; set; } = "/Assets/Icons/star-green.svg";
    
	[Parameter]
	public string? Text { get; set; }
    
	[Parameter]
	public string? SubText { get; set; }
    
	[Parameter]
	public string? Initials { get; set; } = "AB";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "user " + ClassName);
		builder.AddAttribute(2, "b-op8unn1zie");

		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "user-image");
		builder.AddAttribute(12, "b-op8unn1zie");

		// A null Image falls back to the Initials text, which is "AB" unless the caller passes
		// another value; an empty-string Image still renders an img.
		if (Image != null)
		{
			builder.OpenElement(13, "img");
			builder.AddAttribute(14, "src", Image);
			// Text doubles as the avatar's alt text, and a null Text gives an empty alt.
			builder.AddAttribute(15, "alt", Text ?? string.Empty);
			builder.AddAttribute(16, "b-op8unn1zie");
			builder.CloseElement();
		}
		else
		{
			builder.OpenElement(17, "span");
			builder.AddAttribute(18, "class", "user-initials");
			builder.AddAttribute(19, "b-op8unn1zie");
			builder.AddContent(20, Initials);
			builder.CloseElement();
		}

		// The badge does not depend on Image, so it appears alongside either the avatar or the
		// initials, and its empty alt marks it as decorative.
		if (IsBadge)
		{
			builder.OpenElement(21, "img");
			builder.AddAttribute(22, "class", "user-badge");
			builder.AddAttribute(23, "src", Badge);
			builder.AddAttribute(24, "alt", string.Empty);
			builder.AddAttribute(25, "b-op8unn1zie");
			builder.CloseElement();
		}

		builder.CloseElement();

		if (Text != null)
		{
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "user-content");
			builder.AddAttribute(5, "b-op8unn1zie");
			builder.AddContent(6, Text);

			if (SubText != null)
			{
				builder.OpenElement(7, "span");
				builder.AddAttribute(8, "b-op8unn1zie");
				builder.AddContent(9, SubText);
				builder.CloseElement();
			}

			builder.CloseElement();
		}

		builder.CloseElement();
	}
}
