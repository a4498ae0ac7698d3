/*
 * Renders a year range picker with two dropdowns of the years in ListingMakeYears, a "from"/"to"
 * label between them, and a mi/km radio pair. The chosen range is held as two indexes into
 * ListingMakeYears, and OnInitialized first sets them to cover the whole list. An item click runs
 * a Change method, which moves one index and pushes the other along when the two would cross. That
 * method then passes the clicked year string to the parent through OnMinYearSelect and
 * OnMaxYearSelect. BuildRenderTree reads both indexes to draw each dropdown's caption and list.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Dropdowns;
using Phoenix.Website.Frontend.Components.Forms;

namespace Phoenix.Website.Frontend.Components.Selectors
{
	public class MileageSelector : ComponentBase
	{
		/// <summary>
		/// Bare attribute placed on each element so that the component's scoped stylesheet
		/// selectors match it.
		/// </summary>
		private const string CssScope = "b-4qw7p5cst7";

      [Parameter]
		public string? Title { get; set; }

      /// <summary>
      /// Years offered by both dropdowns, in the order shown; both selection indexes point into
      /// this list, so replacing it changes which years they name.
      /// </summary>
      [Parameter]
      public List<int> ListingMakeYears { get; set; } = new();

		[Parameter]
		public EventCallback<string> OnMinYearSelect { get; set; }

		[Parameter]
		public EventCallback<string> OnMaxYearSelect { get; set; }

		/// <summary>
		/// Index of the lower bound in ListingMakeYears; it starts at 0, the first year.
		/// </summary>
		private int minYearSelectedIndex;

		/// <summary>
		/// Index of the upper bound; OnInitialized moves it to the last year when the list has any.
		/// </summary>
		private int maxYearSelectedIndex;

		private void ChangeMaxSelectedYearIndex(string value)
		{
			// The parsed year is compared with the current index: on a match the index becomes -1,
			// otherwise it becomes the year's position from IndexOf. With years [2018, 2019, 2020,
			// 2021], min 0 and max 3, clicking "2020" sets max to 2.
			maxYearSelectedIndex = int.Parse(value) == maxYearSelectedIndex ? -1 : ListingMakeYears.IndexOf(int.Parse(value));

			// If the new upper bound falls before the lower bound, the lower bound is pulled down
			// to it and the parent gets the same year as the new minimum, before the maximum
			// notice.
			if(maxYearSelectedIndex < minYearSelectedIndex)
			{
				minYearSelectedIndex = maxYearSelectedIndex;
				OnMinYearSelect.InvokeAsync(value);
			}

			OnMaxYearSelect.InvokeAsync(value);
		}

		private void ChangeMinSelectedYearIndex(string value)
		{
			// Mirrors the max case. With min 0 and max 2, clicking "2021" sets min to 3, which
			// passes max, so max is raised to 3 and OnMaxYearSelect gets "2021" before
			// OnMinYearSelect does.
			minYearSelectedIndex = int.Parse(value) == minYearSelectedIndex ? -1 : ListingMakeYears.IndexOf(int.Parse(value));

         if (minYearSelectedIndex > maxYearSelectedIndex)
			{
				maxYearSelectedIndex = minYearSelectedIndex;
				OnMaxYearSelect.InvokeAsync(value);
			}

			OnMinYearSelect.InvokeAsync(value);
		}

		protected override void OnInitialized()
		{
         // With an empty list max stays 0, and BuildRenderTree then skips both dropdowns.
         if(ListingMakeYears.Any())
			{
            // Start with the full range, e.g. four years give min 0 and max 3.
            maxYearSelectedIndex = ListingMakeYears.Count() -1;
			}
		}

		/// <summary>
		/// Sequence numbers are fixed per source position so the renderer can match frames between
		/// renders; the gaps after 21 and 41 leave room for the fifteen numbers each
		/// RenderYearDropdown call uses.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "selector-group");
			builder.AddAttribute(2, CssScope);

			if (Title != null)
			{
				builder.OpenElement(3, "h3");
				builder.AddAttribute(4, "class", "heading-3");
				builder.AddAttribute(5, CssScope);
				builder.AddContent(6, Title);
				builder.CloseElement();
			}

			builder.OpenElement(7, "div");
			builder.AddAttribute(8, "class", "multi-selector-wrapper");
			builder.AddAttribute(9, CssScope);

			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "section-fragment");
			builder.AddAttribute(12, CssScope);
			builder.OpenComponent<ImageWithText>(13);
			builder.AddComponentParameter(14, "ClassName", "simple");
			builder.AddComponentParameter(15, "Image", "/Assets/Icons/speedometer.svg");
			builder.AddComponentParameter(16, "Text", "from");
			builder.CloseComponent();
			builder.CloseElement();

			builder.AddMarkupContent(17, "\n\t\t");

			builder.OpenElement(18, "div");
			builder.AddAttribute(19, "class", "selector-item");
			builder.AddAttribute(20, CssScope);
			// Both dropdowns index into the list, so they are drawn only when it holds at least
			// one year.
			if (ListingMakeYears.Count > 0)
			{
				RenderYearDropdown(builder, 21, minYearSelectedIndex, ChangeMinSelectedYearIndex);
			}
			builder.CloseElement();

			builder.AddMarkupContent(36, "\n\t\t");
			// The "to" label is raw markup, so the scope attribute is written into the string by
			// hand.
			builder.AddMarkupContent(37, $"<div class=\"section-fragment\" {CssScope}><span {CssScope}>to</span></div>\n\t\t");

			builder.OpenElement(38, "div");
			builder.AddAttribute(39, "class", "selector-item");
			builder.AddAttribute(40, CssScope);
			if (ListingMakeYears.Count > 0)
			{
				RenderYearDropdown(builder, 41, maxYearSelectedIndex, ChangeMaxSelectedYearIndex);
			}
			builder.CloseElement();

			builder.AddMarkupContent(56, "\n\t\t");

			builder.OpenElement(57, "div");
			builder.AddAttribute(58, "class", "section-fragment");
			builder.AddAttribute(59, CssScope);
			// Unit switch: both items share the Name "mileage", with Value true for mi and false
			// for km.
			builder.OpenComponent<RadioGroup>(60);
			builder.AddAttribute(61, "ChildContent", (RenderFragment)(groupBuilder =>
			{
				groupBuilder.OpenComponent<RadioItem>(62);
				groupBuilder.AddComponentParameter(63, "ClassName", "text");
				groupBuilder.AddComponentParameter(64, "Text", "mi");
				groupBuilder.AddComponentParameter(65, "Id", "mi");
				groupBuilder.AddComponentParameter(66, "Name", "mileage");
				groupBuilder.AddComponentParameter(67, "Value", true);
				groupBuilder.CloseComponent();

				groupBuilder.AddMarkupContent(68, "\n\t\t\t\t");

				groupBuilder.OpenComponent<RadioItem>(69);
				groupBuilder.AddComponentParameter(70, "ClassName", "text");
				groupBuilder.AddComponentParameter(71, "Text", "km");
				groupBuilder.AddComponentParameter(72, "Id", "km");
				groupBuilder.AddComponentParameter(73, "Name", "mileage");
				groupBuilder.AddComponentParameter(74, "Value", false);
				groupBuilder.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Builds one dropdown whose caption is the year at selectedIndex and whose list shows the
		/// years in three runs, using sequence numbers from sequence up to sequence + 14.
		/// </summary>
		private void RenderYearDropdown(RenderTreeBuilder builder, int sequence, int selectedIndex, Action<string> onSelect)
		{
			builder.OpenComponent<SelectorDropdown>(sequence);
			builder.AddComponentParameter(sequence + 1, "Text", ListingMakeYears[selectedIndex].ToString());
			builder.AddComponentParameter(sequence + 2, "DropdownClass", "arrow-right");
			builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(dropdownBuilder =>
			{
				dropdownBuilder.OpenComponent<SelectList>(sequence + 4);
				dropdownBuilder.AddAttribute(sequence + 5, "ChildContent", (RenderFragment)(listBuilder =>
				{
					// The runs are the years before the lower bound, the range itself, and the
					// years after the upper bound. With years [2018..2021], min 1 and max 2 they
					// are [2018], [2019, 2020] and [2021], so together they list each year once
					// whenever 0 ≤ min ≤ max; both dropdowns use this same split.
					RenderYearItems(listBuilder, sequence + 6, ListingMakeYears.Take(minYearSelectedIndex), onSelect);
					RenderYearItems(listBuilder, sequence + 9, ListingMakeYears.Take(minYearSelectedIndex..(maxYearSelectedIndex + 1)), onSelect);
					RenderYearItems(listBuilder, sequence + 12, ListingMakeYears.Take((maxYearSelectedIndex + 1)..ListingMakeYears.Count), onSelect);
				}));
				dropdownBuilder.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Emits one SelectItem per year; every item in a run shares the same three sequence
		/// numbers, as items from a Razor loop body do.
		/// </summary>
		private void RenderYearItems(RenderTreeBuilder builder, int sequence, IEnumerable<int> years, Action<string> onSelect)
		{
			foreach (var year in years)
			{
				builder.OpenComponent<SelectItem>(sequence);
				// Created with this component as receiver, so the component re-renders after the
				// handler runs and both captions pick up the new indexes.
				builder.AddComponentParameter(sequence + 1, "OnClick", EventCallback.Factory.Create<string>(this, onSelect));
				builder.AddComponentParameter(sequence + 2, "Text", year.ToString());
				builder.CloseComponent();
			}
		}
	}
}
