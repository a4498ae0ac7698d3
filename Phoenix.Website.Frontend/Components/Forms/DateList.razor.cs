/*
 * Renders two year selectors side by side with a "To" label between them. Each selector is a
 * SelectorDropdown showing a fixed Text ("1990" or "2023") whose child content is a SelectList of
 * six SelectItem components with no parameters set. The component has no parameters, fields or
 * event handlers, so every render produces the same tree.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Forms;

public class DateList : Microsoft.AspNetCore.Components.ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// The integer in each builder call is a sequence number that the renderer uses to match
		// frames between renders. Each one must be a constant that is unique within this method,
		// including the numbers used inside the child-content lambdas.
		__builder.OpenElement(0, "div");
		__builder.AddAttribute(1, "class", "date-selector-wrapper");
		__builder.AddAttribute(2, "b-dw2e7mma7o");
		__builder.OpenElement(3, "div");
		__builder.AddAttribute(4, "class", "selector-item");
		__builder.AddAttribute(5, "b-dw2e7mma7o");
		__builder.OpenComponent<global::Phoenix.Website.Frontend.Components.Dropdowns.SelectorDropdown>(6);
		__builder.AddComponentParameter(7, "Text", "1990");
		// This lambda does not run here. It runs when SelectorDropdown renders its ChildContent,
		// using the dropdown's builder, so the SelectList ends up nested inside the dropdown
		// rather than directly under the div.
		__builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) ((__builder2) => {
			__builder2.OpenComponent<SelectList>(9);
			__builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) ((__builder3) => {
				__builder3.OpenComponent<SelectItem>(11);
				__builder3.CloseComponent();
				// These whitespace fragments only keep line breaks between the SelectItem
				// components. Removing them changes the spacing but not the items.
				__builder3.AddMarkupContent(12, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(13);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(14, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(15);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(16, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(17);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(18, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(19);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(20, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(21);
				__builder3.CloseComponent();
			}
			));
			__builder2.CloseComponent();
		}
		));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(22, "\n\t");
			// The "To" label is emitted as one fixed markup string between the two selector-item
			// divs.
			__builder.AddMarkupContent(23, "<div b-dw2e7mma7o>\n\t\tTo\n\t</div>\n\t");
		__builder.OpenElement(24, "div");
		__builder.AddAttribute(25, "class", "selector-item");
		__builder.AddAttribute(26, "b-dw2e7mma7o");
		__builder.OpenComponent<global::Phoenix.Website.Frontend.Components.Dropdowns.SelectorDropdown>(27);
		// This matches the first selector except for the Text value and its sequence numbers, 24
		// to 42.
		__builder.AddComponentParameter(28, "Text", "2023");
		__builder.AddAttribute(29, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) ((__builder2) => {
			__builder2.OpenComponent<SelectList>(30);
			__builder2.AddAttribute(31, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) ((__builder3) => {
				__builder3.OpenComponent<SelectItem>(32);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(33, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(34);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(35, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(36);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(37, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(38);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(39, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(40);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(41, "\n\t\t\t\t");
				__builder3.OpenComponent<SelectItem>(42);
				__builder3.CloseComponent();
			}
			));
			__builder2.CloseComponent();
		}
		));
		__builder.CloseComponent();
		__builder.CloseElement();
		// This closes the outer wrapper div. Every OpenElement and OpenComponent must be closed in
		// reverse order of opening, or the tree is malformed.
		__builder.CloseElement();
	}
}
