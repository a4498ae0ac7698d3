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
