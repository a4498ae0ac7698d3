/*
 * Subscribes to AutoSaveIndicatorService when initialized and unsubscribes on dispose,
 * re-rendering on each change the service reports. The text and a CSS class named after the state
 * are read from the service's State at render time.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps
{
	/// <summary>
	/// Shows the state of the draft's auto-save that the wizard reports through <see cref="AutoSaveIndicatorService"/>.
	/// </summary>
	public class AutoSaveIndicator : ComponentBase, IDisposable
	{
		[Inject]
		protected AutoSaveIndicatorService AutoSaveIndicatorService { get; set; } = null!;

		protected override void OnInitialized()
		{
			AutoSaveIndicatorService.OnStateChange += HandleStateChange;
		}

		public void Dispose()
		{
			// Without this the service would keep a reference to the disposed component and keep
			// calling it.
			AutoSaveIndicatorService.OnStateChange -= HandleStateChange;
		}

		private void HandleStateChange()
		{
			// Goes through InvokeAsync because the event can be raised outside the renderer's
			// context.
			InvokeAsync(StateHasChanged);
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			var state = AutoSaveIndicatorService.State;
			if (state == AutoSaveState.None)
				return;

			builder.OpenElement(0, "div");
			// Saving, for example, gives "auto-save-indicator saving"; any state other than None,
			// Saving or Saved shows the failure text.
			builder.AddAttribute(1, "class", "auto-save-indicator " + state.ToString().ToLower());
			builder.AddAttribute(2, "data-testid", "auto-save-indicator");
			builder.AddContent(3, state switch
			{
				AutoSaveState.Saving => "Saving draft…",
				AutoSaveState.Saved => "Draft saved",
				_ => "The draft could not be saved",
			});
			builder.CloseElement();
		}
	}
}
