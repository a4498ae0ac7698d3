/*
 * Builds one section of a sell-your-car form as a hand-written Blazor render tree bound to
 * Model.Vehicle. BuildRenderTree lays out a CSS grid in a fixed order of text fields,
 * button-select fields and empty spacer cells, each made by a helper. Each helper wraps its output
 * in a region, so its inner sequence numbers can restart at 0. The color-combination select is the
 * only one given a change handler. Picking an answer there triggers a re-render that updates the
 * expandable description area below it.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Effects;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Core.Entities.Implementations.Listings.Vehicles;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo
{
	/// <summary>
	/// Every field reads through Model.Vehicle, so Model and its Vehicle must be set before the
	/// first render.
	/// </summary>
	public class Vehicle3Section : ComponentBase
	{
		[Parameter]
		public required SubmissionDto Model { get; set; }

		/// <summary>
		/// Top-level sequence numbers run 0 to 24, one literal per call site. The diff relies on
		/// them staying the same from render to render.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-grid sm-form-item-span-2 pt-0");

			// The expression gives the FormField its bound property, and the test id is reused
			// with a suffix: "engine-no-input" also yields the wrapper id
			// "engine-no-input-wrapper".
			AddTextField(builder, 2, () => Model.Vehicle.EngineNumber, "Engine No.", "engine-no-input");
			AddTextField(builder, 3, () => Model.Vehicle.BodyNumber, "Body No.", "body-no-input");
			AddTextField(builder, 4, () => Model.Vehicle.Coachbuilder, "Coachbuilder", "coachbuilder-input");
			AddTextField(builder, 5, () => Model.Vehicle.BodyColor, "Body Color", "body-color-input");

			// Passing null for onChange leaves the select without an OnChange handler. Other
			// fields in this section do not read its value.
			AddButtonSelect(builder, 6, () => Model.Vehicle.CoachbuilderType,
				"Original Coachbuilder?", "original-coachbuilder-option-wrapper", null,
				(VehicleCoachbuilderType.Original, "Yes", "yes-original-coachbuilder"),
				(VehicleCoachbuilderType.NotOriginal, "No", "no-original-coachbuilder"),
				(VehicleCoachbuilderType.NotApplicable, "N/A (Not applicable)", "not-applicable-orginal-coachbuilder"));

			AddButtonSelect(builder, 7, () => Model.Vehicle.IsOriginalPaint,
				"Original paint?", "original-paint-option-wrapper", null,
				(true, "Yes", "yes-original-paint"),
				(false, "No", "no-original-paint"));

			AddTextField(builder, 8, () => Model.Vehicle.InteriorColorAndMaterial, "Interior Color & Material", "interior-color-and-material-input");
			AddSpacer(builder, 9);

			// StateHasChanged as the handler makes a new answer re-render this component, so the
			// ExpandArea below receives the updated IsExpanded value.
			AddButtonSelect(builder, 10, () => Model.Vehicle.IsOriginalColorCombination,
				"Original color combination?", "original-color-combination-option-wrapper", StateHasChanged,
				(true, "Yes", "yes-original-color-combination"),
				(false, "No", "no-original-color-combination"));

			// Built inline instead of through a helper, so sequences 11 to 16 are used directly at
			// this level. The nested fragments have their own sequence space starting at 0.
			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "form-item span-2");
			builder.OpenComponent<ExpandArea>(13);
			// The area is expanded according to the negation of the color-combination answer.
			builder.AddComponentParameter(14, "IsExpanded", !Model.Vehicle.IsOriginalColorCombination);
			builder.AddComponentParameter(15, "TestId", "original-color-combination-description-input-wrapper");
			builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(area =>
			{
				area.OpenComponent<FormField>(0);
				area.AddComponentParameter(1, "Property", (Expression<Func<object>>)(() => Model.Vehicle.OriginalColorCombinationInformation));
				area.AddComponentParameter(2, "ChildContent", (RenderFragment)(field =>
				{
					field.AddMarkupContent(0, "<label>Please describe original color combination</label>");
					field.OpenComponent<TextAreaInput>(1);
					field.AddComponentParameter(2, "TestId", "original-color-combination-description-input");
					field.CloseComponent();
				}));
				area.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();

			AddTextField(builder, 17, () => Model.Vehicle.Displacement, "Displacement", "displacement-input");
			AddTextField(builder, 18, () => Model.Vehicle.EngineType, "Engine Type & Number of cylinders", "engine-type-input");
			AddTextField(builder, 19, () => Model.Vehicle.InductionSystem, "Induction system", "induction-system-input");
			AddTextField(builder, 20, () => Model.Vehicle.TransmissionType, "Transmission Type", "transmission-input");
			AddTextField(builder, 21, () => Model.Vehicle.Suspension, "Suspension", "suspension-input");
			AddTextField(builder, 22, () => Model.Vehicle.BrakeSystem, "Brake System", "brake-system-input");
			AddTextField(builder, 23, () => Model.Vehicle.FuelType, "Fuel Type", "fuel-type-input");
			AddSpacer(builder, 24);

			// Closes the grid div opened at the top of this method.
			builder.CloseElement();
		}

		/// <summary>
		/// Adds an empty form-item cell, taking one grid position with no content.
		/// </summary>
		private static void AddSpacer(RenderTreeBuilder builder, int sequence)
		{
			// The region scopes the inner numbering, so calling this twice with different
			// sequences (9 and 24) causes no clash.
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-item");
			builder.CloseElement();
			builder.CloseRegion();
		}

		private static void AddTextField(RenderTreeBuilder builder, int sequence, Expression<Func<object>> property, string label, string inputTestId)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-item");
			builder.OpenComponent<FormField>(2);
			builder.AddComponentParameter(3, "Property", property);
			builder.AddComponentParameter(4, "TestId", inputTestId + "-wrapper");
			builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(field =>
			{
				// The label string is written as raw markup directly ahead of the input.
				field.AddMarkupContent(0, "<label>" + label + "</label>");
				field.OpenComponent<TextInput>(1);
				field.AddComponentParameter(2, "TestId", inputTestId);
				field.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// T is the option value type, such as VehicleCoachbuilderType or bool here. This method is
		/// an instance method because the callback factory needs this as its receiver.
		/// </summary>
		private void AddButtonSelect<T>(RenderTreeBuilder builder, int sequence, Expression<Func<object>> property, string label, string wrapperTestId, Action? onChange, params (T Value, string Text, string TestId)[] options)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-item label");
			builder.OpenComponent<FormField>(2);
			builder.AddComponentParameter(3, "Property", property);
			builder.AddComponentParameter(4, "TestId", wrapperTestId);
			builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(field =>
			{
				field.AddMarkupContent(0, "<label>" + label + "</label>");
				field.OpenComponent<ButtonSelect<T>>(1);
				// When onChange is null the OnChange parameter is omitted altogether, not set to
				// an empty callback.
				if (onChange != null)
				{
					// With this as receiver, invoking the callback runs onChange and then lets
					// Blazor re-render this component.
					field.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<T>>(this, onChange));
				}
				field.AddComponentParameter(3, "ChildContent", (RenderFragment)(select =>
				{
					// Options render in the order passed, and each loop pass reuses sequences 0 to
					// 3.
					foreach (var option in options)
					{
						select.OpenComponent<Option<T>>(0);
						select.AddComponentParameter(1, "Value", option.Value);
						select.AddComponentParameter(2, "Text", option.Text);
						select.AddComponentParameter(3, "TestId", option.TestId);
						select.CloseComponent();
					}
				}));
				field.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseRegion();
		}
	}
}
