/*
 * Renders the service-history part of the second sell-your-car step. It shows a yes/no choice for
 * whether the car was serviced recently, a list of service entries inside an area that expands
 * when that choice is true, and a multi-file upload for related documents. The choice's change
 * callback makes this component render again, so the expand area re-reads
 * Model.Vehicle.IsServicedRecently. The upload input is handed the key taken from the query string
 * together with the SellYourCarClient type.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo;

public class ServiceHistorySection : ComponentBase
{
	/// <summary>
	/// Required parameter; every field expression and the IsExpanded value read through
	/// Model.Vehicle.
	/// </summary>
	[Parameter] public required SubmissionDto Model { get; set; }
	/// <summary>
	/// Filled from the query parameter named key. When the URL has none, it keeps the empty-string
	/// default, which is passed on to the upload input unchanged.
	/// </summary>
	[SupplyParameterFromQuery(Name = "key")] public string Key { get;set; } = "";

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.AddMarkupContent(0, "<div class=\"head mb-3 mt-3\"><h2>Service <span>History</span></h2>\n\t<p class=\"p-0 mb-0\">Well serviced vehicles get better auction results. Provide a service history of your car.</p></div>\n\n");
		__builder.OpenElement(1, "div");
		__builder.AddAttribute(2, "class", "form-grid pt-0");
		__builder.OpenElement(3, "div");
		// Unlike the other wrappers, this div has no span-2 class; the span is passed to FormField
		// as ClassName instead.
		__builder.AddAttribute(4, "class", "form-item label");
		__builder.OpenComponent<Phoenix.Base.Frontend.Components.Forms.FormField>(5);
		__builder.AddComponentParameter(6, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.IsServicedRecently));
		__builder.AddComponentParameter(7, "ClassName", (object) "span-2");
		__builder.AddComponentParameter(8, "TestId", (object) "service-history-option-wrapper");
		__builder.AddAttribute(9, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.AddMarkupContent(10, "<label>Was your car serviced recently?</label>\n\t\t\t");
			__builder2.OpenComponent<Phoenix.Base.Frontend.Components.Selects.ButtonSelect<bool>>(11);
			// The callback ignores the event arguments and only calls StateHasChanged, so after a
			// choice this component renders again and IsExpanded is re-read from the model.
			// Updating the model itself is left to ButtonSelect and FormField.
			__builder2.AddComponentParameter(12, "OnChange", (object) EventCallback.Factory.Create<Phoenix.Base.Frontend.Components.Inputs.InputChangeEventArgs<bool>>((object) this, new System.Action(StateHasChanged)));
			__builder2.AddAttribute(13, "ChildContent", (RenderFragment) (__builder3 =>
			{
				// Adds the No option with value false, text No and test id no-service-history; the
				// remaining integer arguments are sequence numbers for the option's frames.
				__Blazor.Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo.ServiceHistorySection.TypeInference.CreateOption_0<bool>(__builder3, 14, 15, false, 16, "No", 17, "no-service-history");
				__builder3.AddMarkupContent(18, "\n\t\t\t\t");
				// The Yes option carries true. ButtonSelect is typed with bool, so both option
				// values must be bool.
				__Blazor.Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo.ServiceHistorySection.TypeInference.CreateOption_1<bool>(__builder3, 19, 20, true, 21, "Yes", 22, "yes-service-history");
			}));
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(23, "\n\t");
		__builder.OpenElement(24, "div");
		__builder.AddAttribute(25, "class", "form-item label span-2");
		__builder.OpenComponent<Phoenix.Base.Frontend.Components.Effects.ExpandArea>(26);
		// IsExpanded is passed as a plain value read at render time, not as an expression, so the
		// area opens or closes only when this component renders again, which the OnChange callback
		// triggers.
		__builder.AddComponentParameter(27, "IsExpanded", (object) Model.Vehicle.IsServicedRecently);
		__builder.AddComponentParameter(28, "TestId", (object) "service-history-input-wrapper");
		__builder.AddAttribute(29, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.OpenComponent<Phoenix.Base.Frontend.Components.Forms.FormField>(30);
			// The service-entry field sits inside ExpandArea's content, so its visibility follows
			// IsExpanded; nothing here clears ServiceEntries when No is chosen.
			__builder2.AddComponentParameter(31, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.ServiceEntries));
			__builder2.AddAttribute(32, "ChildContent", (RenderFragment) (__builder3 =>
			{
				__builder3.AddMarkupContent(33, "<label>What was done on the car? Upload service invoices if you have any</label>\n\t\t\t\t");
				__builder3.OpenComponent<Phoenix.Base.Frontend.Components.Inputs.ListInput>(34);
				// The placeholder shows the expected entry format: a year followed by the work
				// done.
				__builder3.AddComponentParameter(35, "PlaceholderText", (object) "Example: 2020 Engine oil change ");
				__builder3.AddComponentParameter(36, "TestId", (object) "service-history-input");
				__builder3.CloseComponent();
			}));
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(37, "\n\n\t");
		__builder.OpenElement(38, "div");
		__builder.AddAttribute(39, "class", "form-item label span-2");
		__builder.OpenComponent<Phoenix.Base.Frontend.Components.Forms.FormField>(40);
		__builder.AddComponentParameter(41, "Property", (object) (System.Linq.Expressions.Expression<System.Func<System.Object>>) (() => Model.Vehicle.Documents));
		// The documents wrapper uses the upload-photos test ids, so tests locate the document
		// upload by those strings.
		__builder.AddComponentParameter(42, "TestId", (object) "upload-photos-input-wrapper");
		__builder.AddAttribute(43, "ChildContent", (RenderFragment) (__builder2 =>
		{
			__builder2.AddMarkupContent(44, "<label>Upload any related documents</label>\n\t\t\t");
			__builder2.OpenComponent<Phoenix.Base.Frontend.Components.Files.MultipleFilesInput>(45);
			// Key comes from the query string and may be the empty string.
			__builder2.AddComponentParameter(46, "Key", (object) Key);
			// The client is passed as a Type object, not an instance; no client is created in this
			// component.
			__builder2.AddComponentParameter(47, "ClientType", (object) typeof(SellYourCarClient));
			__builder2.AddComponentParameter(48, "TestId", (object) "upload-photos-input");
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
		__builder.CloseElement();
		// Closes the grid container, balancing the first OpenElement after the heading.
		__builder.CloseElement();
	}
}
