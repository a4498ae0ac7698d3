/*
 * Site layout that restores remembered form input through JavaScript when a sign-up or sign-in
 * query is in the URL.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Common;

public partial class MainLayout : LayoutComponentBase
{
	[Inject]
	protected TimerService TimerService { get; set; } = null!;

	[Inject]
	protected UserService UserService { get; set; } = null!;

	[Inject]
	protected NavigationManager NavigationManager { get; set; } = null!;

	[Inject]
	protected IRenderingContext RenderingContext { get; set; } = null!;

	[Inject]
	protected IJSRuntime JSRuntime { get; set; } = null!;

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		// JavaScript interop can't run while prerendering, and firstRender limits the restore to
		// one call per layout instance.
		if (firstRender && !RenderingContext.IsPrerendering)
		{
			// Contains matches anywhere in the URL, so both "/?sign-in" and "/x?sign-up=1" trigger
			// the restore.
			if (NavigationManager.Uri.Contains("?sign-up") || (NavigationManager.Uri.Contains("?sign-in")))
				JSRuntime.InvokeVoidAsync("Interop.InputMemory.Restore").AndForget();
		}
	}

}
