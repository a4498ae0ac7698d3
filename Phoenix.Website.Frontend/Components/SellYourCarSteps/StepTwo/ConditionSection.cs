/*
 * Renders the vehicle-condition part of the second sell-your-car step. It shows a heading block
 * and then a grid of six free-text fields: bodywork, paintwork, engine, transmission,
 * chassis/suspension/brakes and electrical system. Each field is a FormField that wraps a label
 * and a TextAreaInput and is handed an expression pointing at one condition property of
 * Model.Vehicle. The six blocks have the same shape and differ only in the property, label text,
 * test ids and sequence numbers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Website.Shared.Dtos.SellYourCar;
using FormField = Phoenix.Base.Frontend.Components.Forms.FormField;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo;

public class ConditionSection : ComponentBase
{
	/// <summary>
	/// Required parameter. Every field expression goes through Model.Vehicle, so a null Vehicle
	/// only causes a problem when an expression is evaluated; building the expressions does not
	/// dereference anything.
	/// </summary>
	[Parameter] public required SubmissionDto Model { get; set; }

	/// <summary>
	/// Writes the whole tree on every render. The integer passed with each call is a sequence
	/// number the renderer uses to match frames between renders, so each must stay a fixed literal
	/// rising in source order. Nested ChildContent lambdas continue the same numbering (9 follows
	/// 8) rather than restarting.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// The static heading goes in as one markup frame, which the renderer inserts as raw HTML
		// and compares as a whole string rather than element by element.
		__builder.AddMarkupContent(0, "<div class=\"head mb-3 mt-4\"><h2>Vehicle <span>Condition</span></h2>\n\t<p class=\"p-0 mb-0\">Please describe the condition of the vehicle.</p></div>\n\n");
		// Opens the grid container, which stays open until the last CloseElement; every Open call
		// below is closed in reverse order inside it.
		__builder.OpenElement(1, "div");
		__builder.AddAttribute(2, "class", "form-grid pt-0");
		__builder.OpenElement(3, "div");
		__builder.AddAttribute(4, "class", "form-item span-2");
		__builder.OpenComponent<FormField>(5);
		// The property is passed as an expression tree typed Func<object>, not as a value, so
		// FormField gets a description of Model.Vehicle.BodyworkCondition that it can inspect or
		// evaluate itself. The casts to object match how component parameters are added.
		__builder.AddComponentParameter(6, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.BodyworkCondition));
		__builder.AddComponentParameter(7, "TestId", (object) "bodywork-input-wrapper");
		// ChildContent is a RenderFragment that FormField renders when it chooses to; __builder2
		// is the builder of that fragment, not of this method's call.
		__builder.AddAttribute(8, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.AddMarkupContent(9, "<label>Bodywork</label>\n\t\t\t");
			// The TextAreaInput receives only a TestId here; no value, binding or change handler
			// is passed to it directly.
			__builder2.OpenComponent<TextAreaInput>(10);
			__builder2.AddComponentParameter(11, "TestId", (object) "bodywork-input");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		// Whitespace between field wrappers is kept as its own markup frame, so the HTML spacing
		// between items is reproduced.
		__builder.AddMarkupContent(12, "\n\t");
		__builder.OpenElement(13, "div");
		__builder.AddAttribute(14, "class", "form-item span-2");
		__builder.OpenComponent<FormField>(15);
		__builder.AddComponentParameter(16, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.PaintworkCondition));
		__builder.AddComponentParameter(17, "TestId", (object) "paintwork-input-wrapper");
		__builder.AddAttribute(18, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.AddMarkupContent(19, "<label>Paintwork</label>\n\t\t\t");
			__builder2.OpenComponent<TextAreaInput>(20);
			__builder2.AddComponentParameter(21, "TestId", (object) "paintwork-input");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(22, "\n\t");
		__builder.OpenElement(23, "div");
		__builder.AddAttribute(24, "class", "form-item span-2");
		__builder.OpenComponent<FormField>(25);
		__builder.AddComponentParameter(26, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.EngineCondition));
		__builder.AddComponentParameter(27, "TestId", (object) "engine-input-wrapper");
		__builder.AddAttribute(28, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.AddMarkupContent(29, "<label>Engine</label>\n\t\t\t");
			__builder2.OpenComponent<TextAreaInput>(30);
			__builder2.AddComponentParameter(31, "TestId", (object) "engine-input");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(32, "\n\t");
		__builder.OpenElement(33, "div");
		__builder.AddAttribute(34, "class", "form-item span-2");
		__builder.OpenComponent<FormField>(35);
		__builder.AddComponentParameter(36, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.TransmissionCondition));
		__builder.AddComponentParameter(37, "TestId", (object) "transmission-input-wrapper");
		__builder.AddAttribute(38, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.AddMarkupContent(39, "<label>Transmission</label>\n\t\t\t");
			__builder2.OpenComponent<TextAreaInput>(40);
			__builder2.AddComponentParameter(41, "TestId", (object) "transmission-input");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(42, "\n\t");
		__builder.OpenElement(43, "div");
		__builder.AddAttribute(44, "class", "form-item span-2");
		__builder.OpenComponent<FormField>(45);
		// One textarea covers chassis, suspension and brakes together, pointed at the single
		// combined property.
		__builder.AddComponentParameter(46, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.ChassisSuspensionAndBrakesCondition));
		__builder.AddComponentParameter(47, "TestId", (object) "chassis-input-wrapper");
		__builder.AddAttribute(48, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.AddMarkupContent(49, "<label>Chassis, Suspension & Brakes</label>\n\t\t\t");
			__builder2.OpenComponent<TextAreaInput>(50);
			__builder2.AddComponentParameter(51, "TestId", (object) "chassis-input");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(52, "\n\t");
		__builder.OpenElement(53, "div");
		__builder.AddAttribute(54, "class", "form-item span-2");
		__builder.OpenComponent<FormField>(55);
		__builder.AddComponentParameter(56, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.ElectricalSystemCondition));
		__builder.AddComponentParameter(57, "TestId", (object) "electrical-system-input-wrapper");
		__builder.AddAttribute(58, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.AddMarkupContent(59, "<label>Electrical system</label>\n\t\t\t");
			__builder2.OpenComponent<TextAreaInput>(60);
			__builder2.AddComponentParameter(61, "TestId", (object) "electrical-system-input");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		// Closes the grid container opened before the first field; dropping or reordering this
		// close would leave the frame tree unbalanced.
		__builder.CloseElement();
	}
}
