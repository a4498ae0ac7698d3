/*
 * Renders a four-step form for selling a car, loading a server draft named by the "key" query
 * value and saving edits back to it. Once the page is running interactively, a missing key is
 * replaced by a fresh draft key through navigation, and LoadAsync then fetches the draft, applies
 * any "plan" query value and shows the saved step. Form edits go through a debounced autosave. The
 * footer buttons validate, then save and advance, or submit on the last step and show the success
 * view. Step is the step on screen and Model.Step is the furthest step stored, and the render and
 * navigation code compares the two.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Callback;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Components.SellYourCarSteps;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.SellYourCar;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Frontend.Pages
{
	[Route("/sell-your-vehicle/steps")]
	[InteractiveWebAssemblyRenderModeAttribute]
	public class SellYourCarStepsPage : ComponentBase
	{
		private const string PageTitleText = "Sell Your Exotic, Classic, or Collectible Car with EVTARO Cars";

		private const string HeadMarkup =
			"<meta property=\"og:title\" content=\"Sell Your Exotic, Classic, or Collectible Car with EVTARO Cars\">\n" +
			"\t<meta property=\"og:description\" content=\"Sell your exotic or collectible car with EVTARO Cars. Reach a global audience of discerning buyers and maximize your return with our expert services.\">\n" +
			"\t<meta name=\"description\" content=\"Sell your exotic or collectible car with EVTARO Cars. Reach a global audience of discerning buyers and maximize your return with our expert services.\">\n" +
			"\t<meta property=\"og:site_name\" content=\"EVTARO Cars\">\n    ";

		/// <summary>
		/// Shown while IsLoading is true, which is its starting value, so it is also what
		/// prerendering produces, since LoadAsync is never started then.
		/// </summary>
		private const string LoadingMarkup =
			"<div style=\"height: 100vh;\">" +
			"<div id=\"app\">" +
			"<div class=\"loading-progress\">" +
			"<img src=\"Assets/Logos/evtaro-cars-full-2024-black.svg\" width=\"100\" height=\"100\" alt=\"Loading EVTARO Cars app...\">" +
			"</div>\n\t\t\t" +
			"<div class=\"loading-progress-text\"></div>" +
			"</div></div>";

		/// <summary>
		/// Set from whichever scroll-target div was rendered last (the active step or the success
		/// view), and every ScrollTo call passes this reference.
		/// </summary>
		private ElementReference scrollTargetElement;
		/// <summary>
		/// Null until the Form renders, which needs IsLoading to be false; LoadAsync and the button
		/// handlers dereference it with the null-forgiving operator.
		/// </summary>
		private Form? form;

		[Inject]
		protected AlertService AlertService { get; set; } = default!;

		[Inject]
		protected NavigationManager NavigationManager { get; set; } = default!;

		[Inject]
		protected SellYourCarClient SellYourCarClient { get; set; } = default!;

		[Inject]
		protected IJSRuntime JSRuntime { get; set; } = default!;

		[Inject]
		private MetaPixelService MetaPixelService { get; set; } = default!;

		[Inject]
		protected IRenderingContext RenderingContext { get; set; } = default!;

		[Inject]
		protected AutoSaveIndicatorService AutoSaveIndicatorService { get; set; } = default!;

		[Inject]
		protected ILogger<SellYourCarStepsPage> Logger { get; set; } = default!;

		[Inject]
		private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = default!;

		/// <summary>
		/// Left empty when the query has no key, and outside demo mode an empty key makes
		/// OnParametersSetAsync navigate to a URL carrying a new draft key.
		/// </summary>
		[SupplyParameterFromQuery(Name = "key")]
		public string Key { get; set; } = "";

		/// <summary>
		/// LoadAsync applies it over the loaded draft only if Enum.TryParse accepts it; other
		/// values are ignored.
		/// </summary>
		[SupplyParameterFromQuery(Name = "plan")]
		public string? Plan { get; set; }

		[Parameter]
		public bool IsDemo { get; set; }

		private SubmissionDto Model { get; set; } = new();
		private bool IsLoading { get; set; } = true;

		/// <summary>
		/// Zero until a draft is loaded; RenderSteps shows step one for both 0 and 1.
		/// </summary>
		private int Step { get; set; }

		private bool IsBusy { get; set; }

		/// <summary>
		/// HandleFormChange sends autosaves through this three-second debouncer, and the next-step
		/// and submit handlers cancel it before their own save.
		/// </summary>
		private Debouncer debouncer = new(TimeSpan.FromSeconds(3));
		private bool IsCongratulations { get; set; }

		/// <summary>
		/// Sequence numbers are fixed per call site so the renderer can diff trees between renders.
		/// Title and head content are emitted in every state, before the loading early return.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PageTitle>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, PageTitleText)));
			builder.CloseComponent();

			builder.OpenComponent<HeadContent>(2);
			builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderHeadContent);
			builder.CloseComponent();

			if (IsLoading)
			{
				builder.AddMarkupContent(4, LoadingMarkup);
				return;
			}

			builder.OpenElement(5, "section");
			builder.AddAttribute(6, "class", "sell-your-vehicle-container page-container");
			builder.OpenElement(7, "article");
			builder.AddAttribute(8, "class", "container");

			// The success view replaces the form completely, so after submission no Form or step
			// components stay in the tree.
			if (IsCongratulations)
			{
				RenderScrollTarget(builder, 9);
				builder.OpenComponent<SellYourCarStepSuccessful>(10);
				builder.CloseComponent();
			}
			else
			{
				builder.OpenElement(11, "div");
				builder.AddAttribute(12, "class", "steps-list");
				builder.OpenComponent<Form>(13);
				builder.AddComponentParameter(14, "Model", Model);
				// Every form change runs HandleFormChange, which syncs the step and schedules an
				// autosave.
				builder.AddComponentParameter(15, "OnChange", EventCallback.Factory.Create(this, SimpleCallback.Create(new Action(HandleFormChange))));
				builder.AddAttribute(16, "ChildContent", (RenderFragment)RenderSteps);
				builder.AddComponentReferenceCapture(17, value => form = (Form)value);
				builder.CloseComponent();
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();

			// Placed outside the article so the autosave status shows in both the form and the
			// success view.
			builder.OpenComponent<AutoSaveIndicator>(18);
			builder.CloseComponent();
		}

		/// <summary>
		/// og:url follows the current URI and og:image is built from the base URI, so both change
		/// with the host the page is served from.
		/// </summary>
		private void RenderHeadContent(RenderTreeBuilder head)
		{
			head.AddMarkupContent(0, HeadMarkup);
			head.OpenElement(1, "meta");
			head.AddAttribute(2, "property", "og:url");
			head.AddAttribute(3, "content", NavigationManager.Uri);
			head.CloseElement();
			head.AddMarkupContent(4, "\n    <meta property=\"og:type\" content=\"website\">\n    ");
			head.OpenElement(5, "meta");
			head.AddAttribute(6, "property", "og:image");
			head.AddAttribute(7, "content", NavigationManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
			head.CloseElement();
			head.AddMarkupContent(8, "\n\t<link href=\"https://sbxcars.com/sell-your-vehicle/steps\" rel=\"canonical\">");
		}

		/// <summary>
		/// Each of the four steps renders either as the active step, with its footer, or as a
		/// collapsed CompletedStep. The components for steps 3 and 4 are SellYourCarStepFour and
		/// SellYourCarStepThree, and the step numbers passed in, not the type names, set the order.
		/// </summary>
		private void RenderSteps(RenderTreeBuilder builder)
		{
			if (Step == 0 || Step == 1)
			{
				RenderActiveStep<SellYourCarStepOne>(builder, 0, "one", 1, false);
			}
			else
			{
				RenderCompletedStep(builder, 1, 1, "General Information", "Please provide basic information about you and your car", null, null);
			}

			if (Step == 2)
			{
				RenderActiveStep<SellYourCarStepTwo>(builder, 2, "two", 2, false);
			}
			else
			{
				RenderCompletedStep(builder, 3, 2, "Vehicle Information", "Provide general information about your car", "", null);
			}

			if (Step == 3)
			{
				RenderActiveStep<SellYourCarStepFour>(builder, 4, "three", 3, false);
			}
			else
			{
				// Lock example: Model.Step 2 while viewing step 1 gives 2 < 3 and 1 < 2, so step 3
				// is locked. With Model.Step 3 it unlocks. Steps 1 and 2 pass null, so
				// CompletedStep keeps its own default.
				RenderCompletedStep(builder, 5, 3, "Further Detail", "Set expectations & request reserve", "", Model.Step < 3 && Step < 2);
			}

			if (Step == 4)
			{
				RenderActiveStep<SellYourCarStepThree>(builder, 6, "four", 4, true);
			}
			else
			{
				RenderCompletedStep(builder, 7, 4, "Photos & Video", "Add photos and videos of your car", "", Model.Step < 4 && Step < 3);
			}
		}

		/// <summary>
		/// The region gives each step its own sequence space, which lets this helper reuse numbers
		/// 0 to 9 for every step. The last step gets a submit button wired to HandleSubmitAsync;
		/// the others get NextStep as step + 1 and HandleNextStepAsync.
		/// </summary>
		private void RenderActiveStep<TStep>(RenderTreeBuilder builder, int sequence, string className, int step, bool isLast)
			where TStep : IComponent
		{
			builder.OpenRegion(sequence);
			RenderScrollTarget(builder, 0);
			builder.OpenComponent<TStep>(1);
			builder.AddComponentParameter(2, "Model", Model);
			builder.CloseComponent();
			builder.OpenComponent<StepsFooter>(3);
			builder.AddComponentParameter(4, "ClassName", className);
			builder.AddComponentParameter(5, "Step", step.ToString());
			if (isLast)
			{
				builder.AddComponentParameter(6, "IsSubmitBtn", true);
			}
			else
			{
				builder.AddComponentParameter(7, "NextStep", (step + 1).ToString());
			}
			builder.AddComponentParameter(8, "IsBusy", IsBusy);
			Func<Task> onClick = isLast ? new Func<Task>(HandleSubmitAsync) : new Func<Task>(HandleNextStepAsync);
			builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create(this, onClick));
			builder.CloseComponent();
			builder.CloseRegion();
		}

		/// <summary>
		/// IsCompleted is Model.Step &gt; step, so Model.Step 3 marks steps 1 and 2 complete. Icon
		/// and IsLocked are only passed when not null. A click calls GoToAsync with this step
		/// number.
		/// </summary>
		private void RenderCompletedStep(RenderTreeBuilder builder, int sequence, int step, string text, string subText, string? icon, bool? isLocked)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<CompletedStep>(0);
			builder.AddComponentParameter(1, "Text", text);
			builder.AddComponentParameter(2, "SubText", subText);
			if (icon != null)
			{
				builder.AddComponentParameter(3, "Icon", icon);
			}
			builder.AddComponentParameter(4, "Step", step.ToString());
			builder.AddComponentParameter(5, "IsCompleted", Model.Step > step);
			if (isLocked != null)
			{
				builder.AddComponentParameter(6, "IsLocked", isLocked.Value);
			}
			builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(() => GoToAsync(step))));
			builder.CloseComponent();
			builder.CloseRegion();
		}

		/// <summary>
		/// A region keeps the inner sequence numbers apart from those of the caller that embeds it.
		/// </summary>
		private void RenderScrollTarget(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "scroll-target");
			builder.AddElementReferenceCapture(2, value => scrollTargetElement = value);
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// Skipped during prerendering so no draft key is fetched or created there. Only demo mode
		/// handles the key here, reading it straight from the current URI.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			if (RenderingContext.IsPrerendering)
			{
				return;
			}

			if (IsDemo)
			{
				var uri = new Uri(NavigationManager.Uri);
				var queryString = HttpUtility.ParseQuery(uri.Query);
				// A missing key yields the empty string, which the next check treats as no draft.
				Key = queryString.GetValueOrDefault("key", "");

				if (Key == "")
				{
					var keyResult = await SellYourCarClient.GetOrCreateDraftKeyAsync();
					// Returns without loading, so IsLoading stays true and the loading markup
					// remains after this navigation.
					NavigationManager.NavigateTo($"/sell-your-vehicle/steps?key={keyResult.Value}");
					return;
				}

				// Fire-and-forget so initialization does not wait on the draft request; the
				// loading markup covers the gap.
				LoadAsync().AndForget();
			}
		}

		/// <summary>
		/// Runs on every parameter set, query changes included, so navigating to a new key starts a
		/// new LoadAsync. Demo mode is left to OnInitializedAsync.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			if (RenderingContext.IsPrerendering)
			{
				return;
			}

			if (IsDemo)
			{
				return;
			}

			if (string.IsNullOrEmpty(Key))
			{
				var keyResult = await SellYourCarClient.GetOrCreateDraftKeyAsync();
				NavigationManager.NavigateTo($"/sell-your-vehicle/steps?key={keyResult.Value}");
				return;
			}

			LoadAsync().AndForget();
		}

		/// <summary>
		/// Copies the shown step into Model.Step whenever they differ, which can lower it. Example:
		/// Model.Step 4, the user reopens step 2 and edits, so Model.Step becomes 2 and steps 3 and
		/// 4 lose IsCompleted.
		/// </summary>
		private void HandleFormChange()
		{
			if (Model.Step != Step)
			{
				Model.Step = Step;
				StateHasChanged();
			}

			debouncer.InvokeAsync(SaveAsync).AndForget();
		}

		private async Task LoadAsync()
		{
			IsLoading = true;
			var result = await SellYourCarClient.GetDraftAsync(Key);
			IsLoading = false;

			// A draft that can no longer be edited gets its own message; any other failure gets a
			// generic one, and both send the user back to the landing page.
			if (result.Exception is SubmissionNotEditableException)
			{
				AlertService.Add(Enums.AlertType.Error, "Sorry, this submission form cannot be modified anymore.");
				NavigationManager.NavigateTo("/sell-your-vehicle");
				StateHasChanged();
				return;
			}
			else if (result.Exception != null)
			{
				AlertService.Add(Enums.AlertType.Error, "There was a problem with loading your submission.");
				NavigationManager.NavigateTo("/sell-your-vehicle");
				StateHasChanged();
				return;
			}

			// A missing value falls back to an empty submission.
			Model = result.Value ?? new();
			if (Plan != null && Enum.TryParse<Shared.Dtos.Listing.ListingSubmissionPlan>(Plan, out var plan))
			{
				Model.Plan = plan;
				// Standard turns professional photography off, Lux and OMG turn it on, and any
				// other plan leaves the draft's setting as it is.
				if (plan == Shared.Dtos.Listing.ListingSubmissionPlan.Standard) Model.Media.ScheduleProfessionalPhotography = false;
				else if (plan == Shared.Dtos.Listing.ListingSubmissionPlan.Lux || plan == Shared.Dtos.Listing.ListingSubmissionPlan.OMG) Model.Media.ScheduleProfessionalPhotography = true;
			}

			Step = Model.Step;
			StateHasChanged();
			await Task.Delay(0);
			// The form reference is only captured once the non-loading tree has rendered, so Apply
			// relies on the StateHasChanged above having rendered the Form.
			form!.Apply();
			StateHasChanged();
		}

		/// <summary>
		/// Sends the whole Model. The indicator goes from Saving to Saved and back to None three
		/// seconds later, or to Error, where it stays until the next save.
		/// </summary>
		private async Task SaveAsync()
		{
			AutoSaveIndicatorService.State = AutoSaveState.Saving;
			var result = await SellYourCarClient.SaveDraftAsync(new()
			{
				SubmissionKey = Key,
				Submission = Model
			});

			if (result.Exception != null)
			{
				AutoSaveIndicatorService.State = AutoSaveState.Error;
				Logger.LogError("Failed to auto-save submission draft due to exception:\n{Exception}", result.Exception);
				return;
			}

			AutoSaveIndicatorService.State = AutoSaveState.Saved;
			await Task.Delay(3000);
			AutoSaveIndicatorService.State = AutoSaveState.None;
		}

		/// <summary>
		/// Validation failure only scrolls to the top and keeps the step. Otherwise this cancels
		/// any pending autosave and saves explicitly before moving on.
		/// </summary>
		private async Task HandleNextStepAsync()
		{
			if (!form!.ValidateAll())
			{
				// Scroll to top of page

				await JSRuntime.InvokeVoidAsync("Interop.Element.ScrollTo", scrollTargetElement);
				return;
			}

			debouncer.Cancel();

			// Increment step

			var nextStep = Math.Clamp(Step, 1, 4) + 1;
			// On entering step 3, an unset preference currency takes the lien currency from the
			// vehicle section.
			if (nextStep == 3 && Model.Vehicle.LienCurrencyCode != default && Model.Preferences.CurrencyCode == default)
			{
				Model.Preferences.CurrencyCode = Model.Vehicle.LienCurrencyCode;
			}

			// Model.Step only moves forward here, so the analytics events fire only the first time
			// a step is reached.
			if (Model.Step < nextStep)
			{
				Model.Step = nextStep;
				MetaPixelService.TrackCustom($"SellYourCarStep{nextStep}");
				GoogleAnalyticsService.Track($"sell_your_car_step_{nextStep}");
			}

			// Track submission draft to server

			IsBusy = true;
			var draftResult = await SellYourCarClient.SaveDraftAsync(new()
			{
				SubmissionKey = Key,
				Submission = Model
			});
			IsBusy = false;

			// On failure the shown step stays the same, although Model.Step may already have been
			// raised in memory.
			if (draftResult.Exception != null)
			{
				AlertService.Add(Enums.AlertType.Error, "Sorry, there was a problem on our side. :( Please try again later.");
				StateHasChanged();
				return;
			}

			// Proceed to next step

			IsBusy = false;
			Step = nextStep;

			StateHasChanged();

			// Scroll to top of page

			await JSRuntime.InvokeVoidAsync("Interop.Element.ScrollTo", scrollTargetElement);
		}

		private async Task HandleSubmitAsync()
		{
			if (!form!.ValidateAll())
			{
				// Scroll to top of page

				await JSRuntime.InvokeVoidAsync("Interop.Element.ScrollTo", scrollTargetElement);
				return;
			}

			debouncer.Cancel();

			// Send submission to server

			Model.Step = 5;
			IsBusy = true;
			var submitResult = await SellYourCarClient.SubmitAsync(new()
			{
				SubmissionKey = Key,
				Submission = Model
			});
			IsBusy = false;

			if (submitResult.Exception != null)
			{
				AlertService.Add(Enums.AlertType.Error, "Sorry, there was a problem on our side. :( Please try again later.");
				StateHasChanged();
				return;
			}

			Step = 5;
			IsCongratulations = true;
			StateHasChanged();

			// Scroll to top of page

			await JSRuntime.InvokeVoidAsync("Interop.Element.ScrollTo", scrollTargetElement);

			// Analytics

			MetaPixelService.TrackCustom($"SellYourCarSubmit");
			GoogleAnalyticsService.Track($"sell_your_vehicle_submit");
		}

		/// <summary>
		/// Example: Step 2 with Model.Step 4 allows a jump to any step from 1 to 4. With Step and
		/// Model.Step both 3, steps 1 and 2 open directly and step 4 goes through
		/// HandleNextStepAsync and its validation. Any other request is ignored.
		/// </summary>
		private async Task GoToAsync(int desiredStep)
		{
			if (Step < Model.Step)
			{
				if (desiredStep <= Model.Step)
				{
					Step = desiredStep;
				}
			}
			else if (Step == Model.Step)
			{
				if (desiredStep < Model.Step)
				{
					Step = desiredStep;
				}
				else if (desiredStep == Model.Step + 1)
				{
					await HandleNextStepAsync();
				}
			}
		}

		/// <summary>
		/// Makes the page interactive on WebAssembly, with prerendering turned off in the mode it
		/// returns.
		/// </summary>
		private sealed class InteractiveWebAssemblyRenderModeAttribute : RenderModeAttribute
		{
			public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
		}
	}
}
