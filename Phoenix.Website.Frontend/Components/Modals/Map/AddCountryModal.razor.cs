/*
 * Renders a centered modal, shown at once through an inline display:block style, in which the user
 * picks a country from a fixed tile grid or types one into a text input. Each tile and the submit
 * button raise the parent's ModalOk callback. The grid is rebuilt from a fresh country list on
 * every render, and USA is always the highlighted tile.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using System.Collections.Generic;

namespace Phoenix.Website.Frontend.Components.Modals.Map
{
	public class AddCountryModal: ComponentBase
	{
		[Parameter]
		public EventCallback ModalOk { get; set; }

		[Parameter]
		public EventCallback ModalCancel { get; set; }

		/// <summary>
		/// The getter builds a new six-entry list on every access, so each render walks a fresh
		/// copy.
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
					new Countries() { Country = "Germany", CountryImage = "/Assets/Countries/DEU.svg"  },
					new Countries() { Country = "Australia", CountryImage = "/Assets/Countries/AUS.svg"  },
				};
			}
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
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
			// Markup content is inserted as raw HTML, so the span renders as an element instead of
			// escaped text.
			builder.AddMarkupContent(12, "\n\t\t\t\tChoose another country\n\t\t\t\t<span>Select your country to determine which cars are closest to you.</span>\n\t\t\t\t");
			builder.OpenComponent<Image>(13);
			builder.AddComponentParameter(14, "Src", "/Assets/Images/map-b.svg");
			builder.AddComponentParameter(15, "Alt", "Map");
			builder.AddComponentParameter(16, "Width", "200");
			builder.AddComponentParameter(17, "Height", "100");
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", "modal-body");

			builder.OpenElement(22, "div");
			builder.AddAttribute(23, "class", "item-grid");
			// Every iteration reuses sequences 24 to 28, which is how Blazor expects repeated
			// output from one code location; with no keys, tiles are matched to the previous
			// render by position.
			foreach (Countries country in CountriesList)
			{
				builder.OpenComponent<ChooseItem>(24);
				// Selection compares the display name with the literal USA, so with the list above
				// only the first tile gets the selected class and the rest get an empty one.
				builder.AddComponentParameter(25, "ClassName", country.Country == "USA" ? "selected" : "");
				builder.AddComponentParameter(26, "Text", country.Country);
				builder.AddComponentParameter(27, "Image", country.CountryImage);
				// ModalOk is raised with no argument, so the parent is not told which country was
				// clicked.
				builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create(this, ModalOk));
				builder.CloseComponent();
			}
			builder.CloseElement();

			builder.OpenElement(30, "div");
			builder.AddAttribute(31, "class", "wrapper");
			builder.AddMarkupContent(32, "\n\t\t\t\t\tAnother country? Just type your country to see the auctions\n\t\t\t\t\t");
			builder.OpenElement(33, "div");
			builder.OpenComponent<Input>(34);
			builder.AddComponentParameter(35, "Icon", "/Assets/Icons/map-b.svg");
			builder.AddComponentParameter(36, "Placeholder", "Country");
			builder.CloseComponent();
			builder.OpenComponent<Button>(37);
			builder.AddComponentParameter(38, "ClassName", "dark");
			builder.AddComponentParameter(39, "Image", "/Assets/Icons/arrow-square-right.svg");
			builder.AddComponentParameter(40, "Text", "Show cars near me");
			builder.AddComponentParameter(41, "OnClick", EventCallback.Factory.Create(this, ModalOk));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			// Closes modal-body, modal-content, modal-dialog and the outer modal div, in that
			// order.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		private class Countries
		{
			public string Country { get; set; }
			public string CountryImage { get; set; }
		}
	}
}
