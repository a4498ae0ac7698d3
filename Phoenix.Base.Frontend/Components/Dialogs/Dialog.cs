/*
 * Two abstract bases make dialogs awaitable. ShowAsync creates a new TaskCompletionSource, sets
 * IsVisible, and returns its task, which Hide completes when the dialog closes by any route,
 * including Dispose of an open dialog. Show and Hide add or remove the body's "no-scroll" class
 * through JS interop, skipped during prerendering when interop is unavailable. Dialog<T> completes
 * with Result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;

namespace Phoenix.Base.Frontend.Components.Dialogs;

public abstract class Dialog : BaseDialog
{
	[Inject]
	private IJSRuntime JSRuntime { get; set; } = default!;

    [Inject]
    protected IRenderingContext RenderingContext { get; set; } = default!;

	private TaskCompletionSource? taskCompletionSource;

	public Task ShowAsync()
	{
		// Each call replaces the source, so the returned task belongs to this showing only.
		taskCompletionSource = new TaskCompletionSource();
		IsVisible = true;
		return taskCompletionSource.Task;
	}

	protected override void Show()
	{
		if (RenderingContext.IsPrerendering == false)
        {
            JSRuntime.InvokeVoidAsync("Interop.Body.AddClass", "no-scroll").AndForget();
        }
	}

	protected override void Hide()
	{
        if (RenderingContext.IsPrerendering == false)
        {
            JSRuntime.InvokeVoidAsync("Interop.Body.RemoveClass", "no-scroll").AndForget();
        }

		// TrySetResult tolerates a second Hide on an already completed task, and the null check
		// covers dialogs opened by setting IsVisible directly.
		taskCompletionSource?.TrySetResult();
	}
}

public abstract class Dialog<T> : BaseDialog
{
	[Inject]
	private IJSRuntime JSRuntime { get; set; } = default!;

    [Inject]
    protected IRenderingContext RenderingContext { get; set; } = default!;

	private TaskCompletionSource<T>? taskCompletionSource;

	/// <summary>
	/// Subclasses set Result before closing; it becomes the value of the task returned by
	/// ShowAsync.
	/// </summary>
	protected T? Result { get; set; }

	public Task<T> ShowAsync()
	{
		taskCompletionSource = new TaskCompletionSource<T>();
		IsVisible = true;
		return taskCompletionSource.Task;
	}

    protected override void Show()
    {
        if (RenderingContext.IsPrerendering == false)
        {
            JSRuntime.InvokeVoidAsync("Interop.Body.AddClass", "no-scroll").AndForget();
        }
    }

    protected override void Hide()
    {
        if (RenderingContext.IsPrerendering == false)
        {
            JSRuntime.InvokeVoidAsync("Interop.Body.RemoveClass", "no-scroll").AndForget();
        }

		// If Result was never set, the task completes with default(T), e.g. null or 0.
		taskCompletionSource?.TrySetResult(Result ?? default!);
	}
}
