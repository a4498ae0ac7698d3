/*
 * Renders one upload-item tile: a delete button unless IsUploaded is true, followed by the
 * UploadImage at a fixed 51 by 57. The parent owns deletion through OnDelete; this component keeps
 * no state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using ImageComponent = Phoenix.Base.Frontend.Components.Image;

namespace Phoenix.Website.Frontend.Components.Profile.Questions
{
	public class UploadMedia : ComponentBase
	{
		[Parameter]
		public EventCallback OnDelete { get; set; }
		[Parameter]
		public bool IsUploaded { get; set; }
		[Parameter]
		public string UploadImage { get; set; }
		[Parameter]
		public string MediaImage { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "upload-item");
			// IsUploaded defaults to false, so tiles can be deleted unless the parent passes true,
			// as QuestionCard's answer panel does.
			if(!IsUploaded)
			{
				builder.OpenComponent<Button>(2);
				builder.AddComponentParameter(3, "ClassName", "delete");
				builder.AddComponentParameter(4, "Image", "/Assets/Icons/delete.svg");
				// The parent's EventCallback is passed through unchanged, so a click runs the
				// parent's handler and re-renders the parent, which is its receiver.
				builder.AddComponentParameter(5, "OnClick", OnDelete);
				builder.CloseComponent();
			}
			builder.OpenComponent<ImageComponent>(6);
			builder.AddComponentParameter(7, "ClassName", "upload-image");
			builder.AddComponentParameter(8, "Src", UploadImage);
			builder.AddComponentParameter(9, "Alt", "Upload image");
			builder.AddComponentParameter(10, "Width", "51");
			builder.AddComponentParameter(11, "Height", "57");
			builder.CloseComponent();
			builder.CloseElement();
		}
	}
}
