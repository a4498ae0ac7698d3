/*
 * Renders the vehicle information part of the sell-your-car form as a section with a heading. All
 * the input fields come from Vehicle1Section, which receives this component's Model.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps
{
	public class SellYourCarStepTwo : ComponentBase
	{
		/// <summary>
		/// The required modifier only constrains C# code that creates the object with new. Blazor
		/// fills the value through component parameters.
		/// </summary>
		[Parameter]
		public required SubmissionDto Model { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "section");
			builder.AddAttribute(1, "class", "step-container two pb-0");
			builder.AddAttribute(2, "data-testid", "step-two-wrapper");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "step-content");
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "sell-your-vehicle-element pt-3 pt-xl-4 mb-5 pb-0");
			builder.AddMarkupContent(7,
				"<div class=\"head mb-3\"><h2><span>Vehicle</span> Information</h2>\n\t\t\t\t" +
				"<p class=\"p-0 mb-0\">Provide general information about your car</p></div>\n\t\t\t");
			// The whole SubmissionDto is forwarded, so the fields rendered by Vehicle1Section read
			// the same model that the parent passed in.
			builder.OpenComponent<Vehicle1Section>(8);
			builder.AddComponentParameter(9, "Model", Model);
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
