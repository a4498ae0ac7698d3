/*
 * Renders one AlertBar for each alert in the injected AlertService and re-renders whenever the
 * service raises OnChange. Closing a bar removes that alert from the service and re-renders at
 * once.
 */
using Phoenix.Website.Frontend.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Common;

public class GlobalAlertBar : ComponentBase
{
	[Inject]
	protected AlertService AlertService { get; set; } = null!;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		foreach(var alert in AlertService.Alerts)
		{
			builder.OpenComponent<AlertBar>(0);
			builder.AddComponentParameter(1, nameof(AlertBar.Type), alert.Type);
			builder.AddComponentParameter(2, nameof(AlertBar.Message), alert.Message);
			builder.AddComponentParameter(3, nameof(AlertBar.OnXClicked),
				EventCallback.Factory.Create(this, () => HandleXClicked(alert)));
			builder.CloseComponent();
		}
	}

	protected override void OnInitialized()
	{
		AlertService.OnChange += AlertService_OnChange;
	}

	void HandleXClicked(Alert alert)
	{
		AlertService.Remove(alert);
		StateHasChanged();
	}

	void AlertService_OnChange()
	{
		StateHasChanged();
	}
}
