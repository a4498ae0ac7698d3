/*
 * Renders the wizard's "Further Detail" step: a fixed heading followed by seven section
 * components. Each section receives the same SubmissionDto instance as its Model.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps
{
	/// <summary>
	/// The third step of the wizard, "Further Detail": the vehicle sections that follow the vehicle information.
	/// </summary>
	public class SellYourCarStepFour : ComponentBase
	{
		[Parameter]
		public required SubmissionDto Model { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "section");
			builder.AddAttribute(1, "class", "step-container three pb-0");
			builder.AddAttribute(2, "data-testid", "step-three-wrapper");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "step-content");
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "sell-your-vehicle-element pt-3 pt-xl-4 mb-5 pb-0");
			builder.AddMarkupContent(7,
				"<div class=\"head mb-3\"><h2><span>Further</span> Detail</h2>\n\t\t\t\t" +
				"<p class=\"p-0 mb-0\">Set expectations & request reserve</p></div>\n\t\t\t");
			// The call order is the order the sections appear on the page; each call needs its own
			// sequence number.
			AddSection<Vehicle2Section>(builder, 8);
			AddSection<Vehicle3Section>(builder, 9);
			AddSection<Vehicle4Section>(builder, 10);
			AddSection<ConditionSection>(builder, 11);
			AddSection<FeaturesAndEquipmentSection>(builder, 12);
			AddSection<ServiceHistorySection>(builder, 13);
			AddSection<AccompanyingItemsSection>(builder, 14);
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		private void AddSection<TSection>(RenderTreeBuilder builder, int sequence) where TSection : IComponent
		{
			// Inside the region the sequences 0 and 1 are local, so all seven calls can reuse
			// them. Without the region the seven calls would share the same positions, and the
			// diff would compare components of different types.
			builder.OpenRegion(sequence);
			builder.OpenComponent<TSection>(0);
			builder.AddComponentParameter(1, "Model", Model);
			builder.CloseComponent();
			builder.CloseRegion();
		}
	}
}
