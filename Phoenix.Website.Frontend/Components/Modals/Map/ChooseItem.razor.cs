/*
 * Renders one clickable tile holding an optional small icon, a label and a count badge. Clicks
 * anywhere on the tile go to the OnClick callback the parent supplies.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.Modals.Map
{
	public class ChooseItem: ComponentBase
	{
		[Parameter]
		public EventCallback OnClick { get; set; }

		[Parameter]
		public string? Image { set; get; }

		[Parameter]
		public string? ClassName { get; set; }

		[Parameter]
		public string? Text { get; set; }

		[Parameter]
		public string? Image1 { get; set; } = "/Assets/Images/Cars/car1.jpg";

		[Parameter]
		public string? Image2 { get; set; } = "/Assets/Images/Cars/car2.jpg";

		[Parameter]
		public string? Image3 { get; set; } = "/Assets/Images/Cars/car3.jpg";

		[Parameter]
		public string? Counter { get; set; } = "235";

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			// A null ClassName concatenates as an empty string, leaving choose-item plus a
			// trailing space; AddCountryModal passes selected to highlight a tile.
			builder.AddAttribute(1, "class", "choose-item " + ClassName);
			// The parameterless callback is wrapped as a mouse-event handler so it can sit on the
			// div's onclick attribute.
			builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));

			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "item-content");
			// When no Image is passed, as in ZipModal, the tile shows text only.
			if (Image != null)
			{
				builder.OpenComponent<Phoenix.Website.Frontend.Components.Base.Image>(5);
				builder.AddComponentParameter(6, "Src", Image);
				builder.AddComponentParameter(7, "Alt", Text);
				builder.AddComponentParameter(8, "Width", "20");
				builder.AddComponentParameter(9, "Height", "20");
				builder.CloseComponent();
			}
			builder.OpenElement(10, "span");
			builder.AddContent(11, Text);
			builder.CloseElement();
			builder.CloseElement();

			// Counter defaults to 235, which the badge shows unless a parent sets another value.
			builder.OpenComponent<Badge>(12);
			builder.AddComponentParameter(13, "Text", Counter);
			builder.CloseComponent();
			builder.CloseElement();
		}
	}
}
