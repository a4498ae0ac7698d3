using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Services;

namespace Phoenix.Base.Frontend.Components.Dialogs;

public class DialogContent : ComponentBase, IDisposable
{
	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	[Inject]
	protected DialogService DialogService { get; set; } = default!;

	//We can not override the render-tree,
	//because we have to render two independent js components.
	protected override void BuildRenderTree(RenderTreeBuilder __builder) { }

	protected override void OnParametersSet()
	{
		// Runs on every parameter update so the service always holds this instance's latest child
		// content, keyed by this instance.
		DialogService.AddOrUpdate(this, ChildContent);
	}

	public void Dispose()
	{
		// Drops the entry so the outlet stops rendering it.
		DialogService.Remove(this);
	}
}
