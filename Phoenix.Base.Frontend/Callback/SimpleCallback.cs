/*
 * Synchronous counterpart of SimpleAsyncCallback. Each Create overload returns the wrapper's
 * Invoke method, so Blazor dispatches the event through the wrapper's HandleEventAsync instead of
 * the owning component.
 */
using System;
using Microsoft.AspNetCore.Components;

namespace Phoenix.Base.Frontend.Callback;
    
public record SimpleCallback(Action Callback) : IHandleEvent
{
    public static Action Create(Action callback) => new SimpleCallback(callback).Invoke;

    /// <summary>
    /// Async delegates are wrapped by SimpleAsyncCallback instead.
    /// </summary>
    public static Func<Task> Create(Func<Task> callback) => new SimpleAsyncCallback(callback).Invoke;
    
    public void Invoke() => Callback();

    public Task HandleEventAsync(EventCallbackWorkItem item, object? arg)
    {
        return item.InvokeAsync(arg);
    }
}
