/*
 * Builds a vehicle-details step of a sell-your-car form by hand-writing the Blazor render tree. It
 * covers VIN, year, year on title, make and model inputs, an expected price with currency, and an
 * optional reserve price. Each input is wrapped by AddFormField in a FormField that receives an
 * expression pointing at a property of Model.Vehicle or Model.Preferences, and LabeledInput
 * supplies the label-plus-input content. The reserve price fields sit in an ExpandArea driven by
 * Model.Preferences.HasReservePrice, and the yes/no selector re-renders this component on change.
 * A resize handler subscribed in OnInitialized and removed in Dispose also triggers a re-render.
 */
using Phoenix.Base.Frontend.Components.Effects;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Shared.Dtos.SellYourCar;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Linq.Expressions;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo
{
    public class Vehicle1Section : ComponentBase, IDisposable
    {
        /// <summary>
        /// Image path passed by AddTip to every tip's ImageWithText.
        /// </summary>
        private const string InfoIcon = "/Assets/Icons/info-circle.svg";

        /// <summary>
        /// Must be set by the parent; rendering reads Model.Preferences.HasReservePrice directly,
        /// so Preferences must be non-null whenever this renders.
        /// </summary>
        [Parameter]		public required SubmissionDto  Model { get; set; }
        [Inject]		protected IDOMWindowService DOMWindowService { get; set; } = default!;

		/// <summary>
		/// Sequence numbers are constants that rise in source order, and Blazor's diffing matches
		/// frames by them. New markup needs its own unused numbers, and helpers open a region so
		/// their inner numbering can restart at 0.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-grid sm-form-item-span-2 pt-0");

			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "form-item");
			// Only the VIN input asks for AutoFocus; every other LabeledInput call leaves it off.
			AddFormField(builder, 4, () => Model.Vehicle.VINOrChassisNo, "vin-input-wrapper",
				LabeledInput<TextInput>("<label>VIN or Chassis No.</label>\n\t\t\t", "vin-input", autoFocus: true));
			builder.CloseElement();
			builder.AddMarkupContent(5, "\n\t");

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "form-item");
			// Year and year on title share one form-item div, so they render as two fields in the
			// same grid cell.
			AddFormField(builder, 8, () => Model.Vehicle.Year, "vehicle-year-input-wrapper",
				LabeledInput<TextInput>("<label>Vehicle year *</label>\n\t\t\t", "vehicle-year-input"));
			builder.AddMarkupContent(9, "\n\t\t");
			AddFormField(builder, 10, () => Model.Vehicle.YearOnTitle, "year-on-title-input-wrapper",
				LabeledInput<TextInput>("<label>Year on Title *</label>\n\t\t\t", "year-on-title-input"));
			builder.CloseElement();
			builder.AddMarkupContent(11, "\n\t");

			builder.OpenElement(12, "div");
			builder.AddAttribute(13, "class", "form-item");
			AddFormField(builder, 14, () => Model.Vehicle.Make, "vehicle-make-input-wrapper",
				LabeledInput<TextInput>("<label>Vehicle make *</label>\n\t\t\t", "vehicle-make-input"));
			builder.CloseElement();
			builder.AddMarkupContent(15, "\n\t");

			builder.OpenElement(16, "div");
			builder.AddAttribute(17, "class", "form-item");
			AddFormField(builder, 18, () => Model.Vehicle.Model, "vehicle-model-input-wrapper",
				LabeledInput<TextInput>("<label>Vehicle model *</label>\n\t\t\t", "vehicle-model-input"));
			builder.CloseElement();
			// This second close ends the outer form-grid div opened at the start of the method.
			builder.CloseElement();
			builder.AddMarkupContent(19, "\n\n");

			// Unclassed wrapper for both price sections, closed as the method's final step.
			builder.OpenElement(20, "div");

			builder.OpenElement(21, "div");
			builder.AddAttribute(22, "class", "sell-your-vehicle-element price mt-5");
			builder.AddMarkupContent(23, "<div class=\"head mb-3\"><h2>Vehicle <span>selling</span> price</h2>\n\t\t\t<p class=\"p-0 mb-0\">What amount do you roughly expect your car to be sold for?</p></div>\n\t\t");
			AddTip(builder, 24, "Note that this is only an approximate amount you expect, not the price the car will sell for. It can be higher or lower.");
			builder.AddMarkupContent(25, "\n\t\t");
			builder.OpenElement(26, "div");
			builder.AddAttribute(27, "class", "form-grid pt-0");
			builder.OpenElement(28, "div");
			builder.AddAttribute(29, "class", "form-item");
			builder.OpenElement(30, "div");
			builder.AddAttribute(31, "class", "form-sub-item expected-price flex-1");
			AddFormField(builder, 32, () => Model.Preferences.ExpectedPrice, "expected-price-input-wrapper",
				LabeledInput<NumberInput>("<label>Expected Price</label>\n\t\t\t\t\t\t", "expected-price-input"));
			builder.CloseElement();
			builder.AddMarkupContent(33, "\n\t\t\t\t");
			builder.OpenElement(34, "div");
			builder.AddAttribute(35, "class", "form-sub-item currency");
			// Bound to the same Preferences.CurrencyCode as the reserve price currency select, so
			// both selects point at one value.
			AddFormField(builder, 36, () => Model.Preferences.CurrencyCode, "currency-select-wrapper",
				LabeledInput<CurrencySelect>("<label>Currency</label>\n\t\t\t\t\t\t", "currency-dropdown"));
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(37, "\n\t");

			builder.OpenElement(38, "div");
			builder.AddAttribute(39, "class", "sell-your-vehicle-element mt-5");
			builder.AddMarkupContent(40, "<div class=\"head mb-3\"><h2>Would you like a <span>reserve?</span></h2>\n\t\t\t<p class=\"p-0 mb-0\">The reserve price is the lowest price you would accept to sell your vehicle.</p></div>\n\t\t");
			AddTip(builder, 41, "This price is hidden from the buyers and only you know it. Note that we’ve found that selling a car with no reserve generates greater interest in the auction and often sells at a higher price than a car with a reserve.");
			builder.AddMarkupContent(42, "\n\n\t\t");
			builder.OpenElement(43, "div");
			builder.AddAttribute(44, "class", "form-grid pt-0");
			builder.OpenElement(45, "div");
			builder.AddAttribute(46, "class", "form-item label span-2");
			// The method group converts to a RenderFragment, so the yes/no question renders inside
			// the FormField for HasReservePrice.
			AddFormField(builder, 47, () => Model.Preferences.HasReservePrice, "reserve-price-option-wrapper", RenderReservePriceOptions);
			builder.CloseElement();
			builder.AddMarkupContent(48, "\n\t\t\t");
			builder.OpenComponent<ExpandArea>(49);
			// HasReservePrice is read only at render time, so ExpandArea learns of a change only
			// after this component re-renders.
			builder.AddComponentParameter(50, "IsExpanded", Model.Preferences.HasReservePrice);
			builder.AddComponentParameter(51, "TestId", "set-a-reserve-price-wrapper");
			// AddAttribute takes object, so the cast fixes the method group as a RenderFragment.
			builder.AddAttribute(52, "ChildContent", (RenderFragment)RenderReservePriceFields);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
		}

		private void RenderReservePriceOptions(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<label>Do you want to set a reserve price?</label>\n\t\t\t\t\t");
			builder.OpenComponent<ButtonSelect<bool>>(1);
			// The callback ignores its event arguments and only calls StateHasChanged, refreshing
			// the ExpandArea's IsExpanded value.
			builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<bool>>(this, StateHasChanged));
			// The child content gets its own builder, so its sequence numbers start again at 0.
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(options =>
			{
				AddOption(options, 0, false, "No", "no-reserve-price");
				options.AddMarkupContent(1, "\n\t\t\t\t\t\t");
				AddOption(options, 2, true, "Yes", "yes-reserve-price");
			}));
			builder.CloseComponent();
		}

		private void RenderReservePriceFields(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-item");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "form-sub-item");
			AddFormField(builder, 4, () => Model.Preferences.ExpectedReservePrice, "reserve-price-input-wrapper",
				LabeledInput<NumberInput>("<label>Reserve Price</label>\n\t\t\t\t\t\t\t", "reserve-price-input"));
			builder.CloseElement();
			builder.AddMarkupContent(5, "\n\t\t\t\t\t");
			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "form-sub-item");
			AddFormField(builder, 8, () => Model.Preferences.CurrencyCode, "currency-select-for-reserve-price-wrapper",
				LabeledInput<CurrencySelect>("<label for=\"currency\">Currency</label>\n\t\t\t\t\t\t\t", "currency-dropdown"), "w-auto");
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Wraps one FormField in a region opened at the caller's sequence, so the fixed inner
		/// numbers 0 to 4 never clash with the caller's. ClassName is sent only when non-null,
		/// leaving FormField's own default otherwise.
		/// </summary>
		private static void AddFormField(RenderTreeBuilder builder, int sequence, Expression<Func<object>> property, string testId, RenderFragment childContent, string? className = null)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<FormField>(0);
			builder.AddComponentParameter(1, "Property", property);
			if (className != null)
			{
				builder.AddComponentParameter(2, "ClassName", className);
			}
			builder.AddComponentParameter(3, "TestId", testId);
			builder.AddAttribute(4, "ChildContent", childContent);
			builder.CloseComponent();
			builder.CloseRegion();
		}

		/// <summary>
		/// Returns a fragment that emits the raw label markup followed by a TInput component. It
		/// sends AutoFocus only when true, so components not asked to focus never receive that
		/// parameter.
		/// </summary>
		private static RenderFragment LabeledInput<TInput>(string labelMarkup, string testId, bool autoFocus = false) where TInput : IComponent
		{
			return builder =>
			{
				builder.AddMarkupContent(0, labelMarkup);
				builder.OpenComponent<TInput>(1);
				if (autoFocus)
				{
					builder.AddComponentParameter(2, "AutoFocus", true);
				}
				builder.AddComponentParameter(3, "TestId", testId);
				builder.CloseComponent();
			};
		}

		/// <summary>
		/// Renders a yellow tip with the info icon and the given text inside its own region, so
		/// each call site needs just one sequence number.
		/// </summary>
		private static void AddTip(RenderTreeBuilder builder, int sequence, string text)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "tips p-0 mb-4");
			builder.OpenComponent<ImageWithText>(2);
			builder.AddComponentParameter(3, "ClassName", "tip yellow");
			builder.AddComponentParameter(4, "Image", InfoIcon);
			builder.AddComponentParameter(5, "Text", text);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// Adds one Option&lt;bool&gt; to a ButtonSelect; the region keeps its numbers independent
		/// of the sibling option and separator.
		/// </summary>
		private static void AddOption(RenderTreeBuilder builder, int sequence, bool value, string text, string testId)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<Option<bool>>(0);
			builder.AddComponentParameter(1, "Value", value);
			builder.AddComponentParameter(2, "Text", text);
			builder.AddComponentParameter(3, "TestId", testId);
			builder.CloseComponent();
			builder.CloseRegion();
		}

		protected override void OnInitialized()
		{
			// Must be paired with the removal in Dispose using the same handler.
			DOMWindowService.OnResize += DOMWindowService_OnResize;
		}

		/// <summary>
		/// Removing the handler stops the service's event from holding a reference to this
		/// component and calling StateHasChanged on it after disposal.
		/// </summary>
		public void Dispose()
		{
            DOMWindowService!.OnResize -= DOMWindowService_OnResize;
		}

		private void DOMWindowService_OnResize()
		{
			// Re-renders the whole tree on every resize event the service raises.
			StateHasChanged();
		}
	}
}
