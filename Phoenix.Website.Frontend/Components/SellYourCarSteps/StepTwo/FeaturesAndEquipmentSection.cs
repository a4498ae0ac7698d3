/*
 * Renders the features-and-equipment part of the second sell-your-car step: a heading followed by
 * three checkbox-list fields for safety, comfort and exterior features. Each is a FormField given
 * an expression for one list on Model.Vehicle, wrapping a CheckboxListInput that carries its own
 * title, placeholder and test id. Unlike the condition fields, no separate label element is
 * emitted.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Website.Shared.Dtos.SellYourCar;
using FormField = Phoenix.Base.Frontend.Components.Forms.FormField;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo;

public class FeaturesAndEquipmentSection : ComponentBase
{
	/// <summary>
	/// Required parameter; all three field expressions read through Model.Vehicle.
	/// </summary>
	[Parameter] public required SubmissionDto Model { get; set; }

	/// <summary>
	/// Sequence numbers run 0 through 31, each used once in source order; a field added at the end
	/// would continue from 32.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.AddMarkupContent(0, "<div class=\"head mb-3 mt-4\"><h2><span>Features</span> & Equipment</h2>\n\t<p class=\"p-0 mb-0\">Please provide the features and options your car is equipped with.</p></div>\n\n");
		__builder.OpenElement(1, "div");
		__builder.AddAttribute(2, "class", "form-grid pt-0");
		__builder.OpenElement(3, "div");
		// Each wrapper adds the label class alongside span-2. These FormFields get no TestId, so
		// the test ids exist only on the CheckboxListInput components.
		__builder.AddAttribute(4, "class", "form-item label span-2");
		__builder.OpenComponent<FormField>(5);
		// Safety features are tied to the property named Features, not to a separately named
		// safety property; only the title text marks them as safety features.
		__builder.AddComponentParameter(6, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.Features));
		__builder.AddAttribute(7, "ChildContent", (RenderFragment) (__builder2 =>
		{
			// Title and placeholder are plain strings. How chosen items reach the model is decided
			// inside CheckboxListInput and FormField, since no value or callback is passed here.
			__builder2.OpenComponent<CheckboxListInput>(8);
			__builder2.AddComponentParameter(9, "Title", (object) "Please enter the safety features your car has:");
			__builder2.AddComponentParameter(10, "PlaceholderText", (object) "Brake Assist, Tire Pressure Sensors, Heads-Up Display, etc.");
			__builder2.AddComponentParameter(11, "TestId", (object) "safety-features");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		// Whitespace text between wrappers is a separate markup frame with its own sequence
		// number.
		__builder.AddMarkupContent(12, "\n\t");
		__builder.OpenElement(13, "div");
		__builder.AddAttribute(14, "class", "form-item label span-2");
		__builder.OpenComponent<FormField>(15);
		__builder.AddComponentParameter(16, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.ComfortFeatures));
		__builder.AddAttribute(17, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.OpenComponent<CheckboxListInput>(18);
			__builder2.AddComponentParameter(19, "Title", (object) "Please enter the comfort features your car has:");
			__builder2.AddComponentParameter(20, "PlaceholderText", (object) "Heated/Cooling Seats, Driver Profile Settings, Power Steering, etc.");
			__builder2.AddComponentParameter(21, "TestId", (object) "comfort-features");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(22, "\n\t");
		__builder.OpenElement(23, "div");
		__builder.AddAttribute(24, "class", "form-item label span-2");
		__builder.OpenComponent<FormField>(25);
		__builder.AddComponentParameter(26, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.ExteriorFeatures));
		__builder.AddAttribute(27, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.OpenComponent<CheckboxListInput>(28);
			__builder2.AddComponentParameter(29, "Title", (object) "Please select the exterior features your car has:");
			__builder2.AddComponentParameter(30, "PlaceholderText", (object) "Carbon Fiber Package, Scuderia Fender Wing Shields, etc.");
			__builder2.AddComponentParameter(31, "TestId", (object) "exterior-features");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		// Closes the grid container opened before the first field, keeping the open and close
		// calls balanced.
		__builder.CloseElement();
	}
}
