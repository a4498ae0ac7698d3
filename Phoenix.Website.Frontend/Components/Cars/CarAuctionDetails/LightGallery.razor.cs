/*
 * Lays out a preview grid of exactly eight slots for a listing's images. With more than seven
 * images, the first seven are shown normally and the eighth gets the extra "photo" class plus a
 * button that opens the full JavaScript gallery at its first image; images past the eighth are not
 * rendered. With seven or fewer, every image is shown and the remaining slots up to eight are
 * filled with empty placeholder images. A click on any shown image goes to OnClick with that
 * image's ListingImageDto.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails
{
	public class LightGallery : ComponentBase
	{
		[Parameter]
		public string ClassName { get; set; } = "";

		[Parameter]
		public string ImageClassName { get; set; } = "";

		[Parameter]
		public EventCallback<ListingImageDto> OnClick { get; set; }

		[Parameter]
		public IEnumerable<ListingImageDto> Images { get; set; } = Enumerable.Empty<ListingImageDto>();

		/// <summary>
		/// Label of the view-all button, shown only when there are more than seven images; it is
		/// empty by default.
		/// </summary>
		[Parameter]
		public string ViewAllText { get; set; } = "";

		[Inject]
		private IJSRuntime JSRuntime { get; set; }


		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "div");
			__builder.AddAttribute(1, "class", ClassName);
			__builder.AddAttribute(2, "b-c0s0qn46b0");
			// Example: 10 images give seven plain tiles plus the tile for index 7 with the button,
			// and indices 8 and 9 stay out of the grid.
			if (Images.Count() > 7)
			{
				foreach (var item in Images.Take(7))
				{
					__builder.OpenComponent<LightGalleryImage>(3);
					__builder.AddComponentParameter(4, "ClassName", (object)RuntimeHelpers.TypeCheck<string>(ImageClassName));
					__builder.AddComponentParameter(5, "Image", (object)RuntimeHelpers.TypeCheck<ListingImageDto>(item));
					__builder.AddComponentParameter(6, "OnClick", (object)RuntimeHelpers.TypeCheck<EventCallback<ListingImageDto>>(
						EventCallback.Factory.Create<ListingImageDto>(this, OnClick)));
					__builder.CloseComponent();
				}
				__builder.OpenElement(7, "div");
				__builder.AddAttribute(8, "class", "all-photos-wrapper");
				__builder.AddAttribute(9, "b-c0s0qn46b0");
				__builder.OpenComponent<LightGalleryImage>(10);
				__builder.AddComponentParameter(11, "ClassName", (object)RuntimeHelpers.TypeCheck<string>("photo " + ImageClassName));
				// ElementAt(7) is the eighth image, which exists because this branch requires more
				// than seven.
				__builder.AddComponentParameter(12, "Image", (object)RuntimeHelpers.TypeCheck<ListingImageDto>(Images.ElementAt(7)));
				__builder.AddComponentParameter(13, "OnClick", (object)RuntimeHelpers.TypeCheck<EventCallback<ListingImageDto>>(
					EventCallback.Factory.Create<ListingImageDto>(this, OnClick)));
				__builder.CloseComponent();
				__builder.AddMarkupContent(14, "\n			");
				__builder.OpenComponent<Phoenix.Base.Frontend.Components.Button>(15);
				__builder.AddComponentParameter(16, "ClassName", (object)"all-photos-button");
				__builder.AddComponentParameter(17, "Text", (object)RuntimeHelpers.TypeCheck<string>(ViewAllText));
				__builder.AddComponentParameter(18, "OnClick", (object)RuntimeHelpers.TypeCheck<EventCallback>(
					EventCallback.Factory.Create(this, HandleViewAllClickAsync)));
				__builder.CloseComponent();
				__builder.CloseElement();
			}
			else
			{
				foreach (var item in Images)
				{
					__builder.OpenComponent<LightGalleryImage>(19);
					__builder.AddComponentParameter(20, "ClassName", (object)RuntimeHelpers.TypeCheck<string>(ImageClassName));
					__builder.AddComponentParameter(21, "Image", (object)RuntimeHelpers.TypeCheck<ListingImageDto>(item));
					__builder.AddComponentParameter(22, "OnClick", (object)RuntimeHelpers.TypeCheck<EventCallback<ListingImageDto>>(
						EventCallback.Factory.Create<ListingImageDto>(this, OnClick)));
					__builder.CloseComponent();
				}
				// Count is at most seven here, so at least one placeholder is added: 3 images give
				// 5 placeholders, and no images give 8.
				foreach (int item2 in Enumerable.Range(0, 8 - Images.Count()))
				{
					__builder.OpenComponent<Phoenix.Base.Frontend.Components.Image>(23);
					__builder.AddComponentParameter(24, "ClassName", (object)"empty");
					__builder.CloseComponent();
				}
			}
			__builder.CloseElement();
		}

		private async Task HandleViewAllClickAsync()
		{
			// Always opens the gallery at index 0, whichever tile sits under the button.
			await JSRuntime.InvokeVoidAsync("Interop.LightGallery.OpenGalleryAtIndex", 0);
		}
	}
}
