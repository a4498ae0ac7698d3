/*
 * Wraps an async delegate whose Invoke, bound as a handler, routes Blazor events through
 * HandleEventAsync here, which triggers no component re-render.
 */
using System;
using Microsoft.AspNetCore.Components;

namespace Phoenix.Base.Frontend.Callback;
    
public record SimpleAsyncCallback(Func<Task> Callback) : IHandleEvent
{
    public Task Invoke() => Callback();

    public Task HandleEventAsync(EventCallbackWorkItem item, object? arg)
    {
        return item.InvokeAsync(arg);
    }
}
