/*
 * Renders the navigation bar and progress indicator shown under a sell-your-car step. Flags choose
 * which buttons appear: a back button, a submit button, or a continue button. The parent supplies
 * the callbacks, and the submit and continue buttons share OnClick. The step text is built from
 * the Step and NextStep strings against a fixed total of 4.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps
{
	public class StepsFooter : ComponentBase
	{
		[Parameter]
		public string ClassName { get; set; }
		[Parameter]
		public string GoTo { get; set; }
		[Parameter]
		public bool IsBackBtn { get; set; }
		[Parameter]
		public bool IsSubmitBtn { get; set; }
		/// <summary>
		/// Shown as-is in the progress text. For example, "2" produces "Application Step 2 of 4".
		/// </summary>
		[Parameter]
		public string Step { get; set; } = "1";
		/// <summary>
		/// Only used in the continue button's label. For example, "3" produces "Continue to step
		/// 3/4".
		/// </summary>
		[Parameter]
		public string NextStep { get; set; } = "1";
		/// <summary>
		/// Defaults to true, so a continue button appears unless the parent turns it off or asks
		/// for the submit button.
		/// </summary>
		[Parameter]
		public bool IsBtn { get; set; } = true;
		[Parameter]
		public bool IsBusy { get; set; }
		[Parameter]
		public EventCallback OnClick { get; set; }
		[Parameter]
		public EventCallback OnBack { get; set; }
		[Parameter]
		public EventCallback OnSubmit { get; set; }
		[Parameter]
		public string BackTo { get; set; } = "sell-your-vehicle/step-one";

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "article");
			builder.AddAttribute(1, "class", "steps-progress mt-5 mb-4");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "nav-buttons-wrapper");

			// The back button only invokes the parent's OnBack; it has no busy state.
			if (IsBackBtn)
			{
				builder.OpenComponent<Button>(4);
				builder.AddComponentParameter(5, "ClassName", "back");
				builder.AddComponentParameter(6, "Text", "Return back");
				builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create(this, OnBack));
				builder.CloseComponent();
			}
			// Submit and continue are mutually exclusive. With IsSubmitBtn true, the continue
			// block below is skipped even when IsBtn is true.
			if (IsSubmitBtn)
			{
				builder.OpenComponent<Button>(8);
				builder.AddComponentParameter(9, "ClassName", "dark");
				builder.AddComponentParameter(10, "TestId", "submit-application-button");
				builder.AddComponentParameter(11, "Text", "Submit application");
				builder.AddComponentParameter(12, "IsBusy", IsBusy);
				builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create(this, OnClick));
				builder.CloseComponent();
			}
			// Both buttons invoke the same OnClick callback. The parent decides what a click means
			// from the flags it passed in.
			if (IsBtn && !IsSubmitBtn)
			{
				builder.OpenComponent<Button>(14);
				builder.AddComponentParameter(15, "ClassName", "dark");
				builder.AddComponentParameter(16, "TestId", "continue-to-next-step-button");
				builder.AddComponentParameter(17, "Text", "Continue to step " + NextStep + "/4");
				builder.AddComponentParameter(18, "IsBusy", IsBusy);
				builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create(this, OnClick));
				builder.CloseComponent();
			}

			builder.CloseElement();
			builder.AddMarkupContent(20, "\n\t");

			builder.OpenElement(21, "div");
			builder.AddAttribute(22, "class", "progress-line-wrapper");
			builder.OpenElement(23, "div");
			// ClassName is appended after a space. A null value leaves "progress-line " with only
			// the base class.
			builder.AddAttribute(24, "class", "progress-line " + ClassName);
			builder.CloseElement();
			builder.AddMarkupContent(25, "\n\t\tApplication Step ");
			// Added as text content, so the renderer encodes the value rather than treating it as
			// markup.
			builder.AddContent(26, Step);
			builder.AddMarkupContent(27, " of 4\n\t");
			builder.CloseElement();

			builder.CloseElement();
		}
	}
}
