/*
 * Renders a fixed, searchable dropdown with the placeholder "Select" and four flag-only items for
 * the USA, CAN, ESP and GBR images. The component declares no parameters, events or fields. Every
 * render therefore builds the same tree, and none of its items carries a click handler or text for
 * the search to match.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Common.Data;
using Phoenix.Website.Frontend.Components.Forms;

namespace Phoenix.Website.Frontend.Components.Selectors
{
	public class StateSelector : ComponentBase
	{	
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The "input" class and "states" id are passed straight to SelectorDropdown, which
			// decides how they are used.
			__builder.OpenComponent<global::Phoenix.Website.Frontend.Components.Dropdowns.SelectorDropdown>(0);
			__builder.AddComponentParameter(1, "ClassName", (object)"input");
			__builder.AddComponentParameter(2, "Text", (object)"Select");
			__builder.AddComponentParameter(3, "Id", (object)"states");
			__builder.AddComponentParameter(4, "HasSearch", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			__builder.AddComponentParameter(5, "Placeholder", (object)"Search state");
			__builder.AddAttribute(6, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				__builder2.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectList>(7);
				__builder2.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
					// Each item sets only Image; no Text or OnClick is passed, so SelectItem gets
					// its defaults for those.
					__builder3.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectItem>(9);
					__builder3.AddComponentParameter(10, "Image", (object)"/Assets/Countries/USA.svg");
					__builder3.CloseComponent();
					// Adds literal whitespace between items in the rendered markup; it does not
					// affect which items appear.
					__builder3.AddMarkupContent(11, "\n\t\t");
					__builder3.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectItem>(12);
					__builder3.AddComponentParameter(13, "Image", (object)"/Assets/Countries/CAN.svg");
					__builder3.CloseComponent();
					__builder3.AddMarkupContent(14, "\n\t\t");
					__builder3.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectItem>(15);
					__builder3.AddComponentParameter(16, "Image", (object)"/Assets/Countries/ESP.svg");
					__builder3.CloseComponent();
					__builder3.AddMarkupContent(17, "\n\t\t");
					__builder3.OpenComponent<global::Phoenix.Website.Frontend.Components.Forms.SelectItem>(18);
					__builder3.AddComponentParameter(19, "Image", (object)"/Assets/Countries/GBR.svg");
					__builder3.CloseComponent();
				}
				));
				__builder2.CloseComponent();
			}
			));
			__builder.CloseComponent();
		}			
	}
}
