/*
 * Renders one map button that shows a CarUsersList of three images and a counter, and passes
 * clicks on it to the parent's OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Components.Cars;

namespace Phoenix.Website.Frontend.Components.Map;

public class MapIcon : ComponentBase
{
	private const string CssScope = "b-wmlq302ata";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "button");
		builder.AddAttribute(1, "class", "map-icon");
		// When Style is null, Blazor leaves the style attribute out entirely.
		builder.AddAttribute(2, "style", Style);
		// A click runs the OnClick callback the parent supplied and drops the mouse event data,
		// since that callback takes no argument. If no OnClick was set, invoking it does nothing.
		builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
		builder.AddAttribute(4, CssScope);

		builder.OpenComponent<CarUsersList>(5);
		builder.AddComponentParameter(6, "Image1", Image1);
		builder.AddComponentParameter(7, "Image2", Image2);
		builder.AddComponentParameter(8, "Image3", Image3);
		builder.AddComponentParameter(9, "UsersCounter", Counter);
		builder.CloseComponent();

		builder.CloseElement();
	}

	[Parameter]
	public EventCallback OnClick { get; set; }

	[Parameter]
	public string Style { get; set; }

	/// <summary>
	/// These defaults apply whenever the parent does not pass the parameter.
	/// </summary>
	[Parameter]
	public string Image1 { get; set; } = "/Assets/Images/Cars/car1.jpg";

	[Parameter]
	public string Image2 { get; set; } = "/Assets/Images/Cars/car2.jpg";

	[Parameter]
	public string Image3 { get; set; } = "/Assets/Images/Cars/car3.jpg";

	[Parameter]
	public string Counter { get; set; } = "235";

}
