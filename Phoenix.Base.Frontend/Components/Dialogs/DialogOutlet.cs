/*
 * Renders every fragment in DialogService.Content and re-renders whenever the service raises
 * OnContentChanged. The handler is attached in OnInitialized and detached in Dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Services;

namespace Phoenix.Base.Frontend.Components.Dialogs;

public class DialogOutlet : ComponentBase, IDisposable
{
	[Inject]
	protected DialogService DialogService { get; set; } = default!;

	protected override void OnInitialized()
	{
		DialogService.OnContentChanged += DialogService_OnContentChanged;
	}

	public void Dispose()
	{
		DialogService.OnContentChanged -= DialogService_OnContentChanged;
	}

	private void DialogService_OnContentChanged()
	{
		StateHasChanged();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		foreach (var content in DialogService.Content)
		{
			builder.AddContent(0, content);
		}
	}
}
