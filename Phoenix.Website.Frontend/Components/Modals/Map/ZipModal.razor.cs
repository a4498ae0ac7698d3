/*
 * Renders a modal that asks for a ZIP code and a maximum distance, or lets the user pick one of
 * four fixed countries or type another. The distance dropdown is built from two RenderFragment
 * lambdas declared before the outer tree: four items placed inside a SelectList, which is then
 * handed to a SelectorDropdown as its child content. The Save ZIP button and every country tile
 * raise the parent's ModalOk callback. The typed ZIP and the chosen distance are not read anywhere
 * in this component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Dropdowns;
using Phoenix.Website.Frontend.Components.Forms;
using System.Collections.Generic;

namespace Phoenix.Website.Frontend.Components.Modals.Map
{
	public class ZipModal: ComponentBase
	{
		[Parameter]
		public EventCallback ModalOk { get; set; }

		[Parameter]
		public EventCallback ModalCancel { get; set; }

		/// <summary>
		/// Rebuilt on each access; CountryImage is set, but the tiles below receive only the name.
		/// </summary>
		private List<Countries> CountriesList
		{
			get
			{
				return new List<Countries>()
				{
					new Countries() { Country = "USA", CountryImage = "/Assets/Countries/USA.svg"  },
					new Countries() { Country = "Canada", CountryImage = "/Assets/Countries/CAN.svg"  },
					new Countries() { Country = "UAE", CountryImage = "/Assets/Countries/ARE.svg"  },
					new Countries() { Country = "UK", CountryImage = "/Assets/Countries/GBR.svg"  },
				};
			}
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Four SelectItem components with no parameters. The delegate runs only when
			// SelectList renders its ChildContent, so its sequence numbers belong to that render
			// and can start at 0.
			RenderFragment distanceItems = items =>
			{
				items.OpenComponent<SelectItem>(0);
				items.CloseComponent();
				items.OpenComponent<SelectItem>(1);
				items.CloseComponent();
				items.OpenComponent<SelectItem>(2);
				items.CloseComponent();
				items.OpenComponent<SelectItem>(3);
				items.CloseComponent();
			};

			// Wraps the items in a SelectList and is passed to SelectorDropdown below, giving the
			// nesting dropdown, list, items.
			RenderFragment distanceList = list =>
			{
				list.OpenComponent<SelectList>(0);
				list.AddAttribute(1, "ChildContent", distanceItems);
				list.CloseComponent();
			};

			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "modal map-modal");
			builder.AddAttribute(2, "id", "myModal");
			builder.AddAttribute(3, "style", "display:block");
			builder.AddAttribute(4, "aria-modal", "true");
			builder.AddAttribute(5, "role", "dialog");

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "modal-dialog modal-dialog-centered modal-dialog-scrollable normal-dialog");
			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "modal-content");

			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "modal-header map");
			builder.AddMarkupContent(12, "\n\t\t\t\tEnter ZIP\n\t\t\t\t<span>We need your zip code to show you cars close to you.</span>\n\t\t\t\t");
			builder.OpenComponent<Image>(13);
			builder.AddComponentParameter(14, "Src", "/Assets/Images/map-zip.png");
			builder.AddComponentParameter(15, "Alt", "Map");
			builder.AddComponentParameter(16, "Width", "200");
			builder.AddComponentParameter(17, "Height", "100");
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", "modal-body");

			builder.OpenElement(22, "div");
			builder.AddAttribute(23, "class", "form-grid");

			builder.OpenElement(24, "div");
			builder.AddAttribute(25, "class", "form-item");
			builder.OpenComponent<Input>(26);
			builder.AddComponentParameter(27, "Label", "ZIP code");
			builder.AddComponentParameter(28, "Icon", "/Assets/Icons/map-b.svg");
			builder.AddComponentParameter(29, "Placeholder", "ZIP code");
			builder.AddComponentParameter(30, "Id", "zip");
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(31, "div");
			builder.AddAttribute(32, "class", "form-item label");
			// The label's for attribute matches the Id distance given to the dropdown just below.
			builder.AddMarkupContent(33, "<label for=\"distance\">Max distance</label>\n\t\t\t\t\t\t");
			builder.OpenComponent<SelectorDropdown>(34);
			builder.AddComponentParameter(35, "ClassName", "input");
			// The caption is fixed at 500 miles in this component.
			builder.AddComponentParameter(36, "Text", "500 miles");
			builder.AddComponentParameter(37, "Id", "distance");
			builder.AddAttribute(38, "ChildContent", distanceList);
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(39, "div");
			builder.AddAttribute(40, "class", "form-item");
			builder.OpenComponent<Button>(41);
			builder.AddComponentParameter(42, "ClassName", "dark");
			builder.AddComponentParameter(43, "Image", "/Assets/Icons/arrow-square-right.svg");
			builder.AddComponentParameter(44, "Text", "Save ZIP");
			// Save ZIP raises ModalOk without passing the entered ZIP code.
			builder.AddComponentParameter(45, "OnClick", EventCallback.Factory.Create(this, ModalOk));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(50, "div");
			builder.AddAttribute(51, "class", "item-grid");
			// The raw label heads the grid, and its span-3 class sets its width within the grid.
			builder.AddMarkupContent(52, "<label class=\"span-3\">Or choose a state</label>");
			foreach (Countries country in CountriesList)
			{
				// Tiles get only Text, so ChooseItem draws them with no icon and no selected
				// class; sequences 53 to 55 repeat for each country.
				builder.OpenComponent<ChooseItem>(53);
				builder.AddComponentParameter(54, "Text", country.Country);
				builder.AddComponentParameter(55, "OnClick", EventCallback.Factory.Create(this, ModalOk));
				builder.CloseComponent();
			}
			// A free-text input after the four tiles, sized within the item-grid by its span-2
			// class.
			builder.OpenComponent<Input>(56);
			builder.AddComponentParameter(57, "ClassName", "span-2");
			builder.AddComponentParameter(58, "Icon", "/Assets/Icons/world-w.svg");
			builder.AddComponentParameter(59, "Placeholder", "Other countries");
			builder.CloseComponent();
			builder.CloseElement();

			// Closes modal-body, modal-content, modal-dialog and the outer modal div, in that
			// order.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Holds a display name and an icon path for each tile.
		/// </summary>
		private class Countries
		{
			public string Country { get; set; }
			public string CountryImage { get; set; }
		}
	}
}
