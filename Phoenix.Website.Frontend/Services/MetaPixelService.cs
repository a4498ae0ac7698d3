/*
 * Sends Meta Pixel events to the browser through JS interop, including a PageView on every
 * navigation via the LocationChanged subscription made in the constructor and removed in Dispose.
 * Both tracking methods return at once while prerendering, and neither awaits its interop call, so
 * callers cannot observe a failed send.
 */
namespace Phoenix.Website.Frontend.Services;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using System;
using System.Collections.Generic;

public class MetaPixelService : IDisposable
{
    private readonly IJSRuntime _jsRuntime;
    private readonly IRenderingContext _renderingContext;
    private readonly NavigationManager _navigationManager;

    public MetaPixelService(IJSRuntime jsRuntime, IRenderingContext renderingContext, NavigationManager navigationManager)
    {
        this._jsRuntime = jsRuntime;
        this._renderingContext = renderingContext;
        this._navigationManager = navigationManager;
        this._navigationManager.LocationChanged += this.HandleLocationChanged;
    }

    public void Dispose()
    {
        this._navigationManager.LocationChanged -= this.HandleLocationChanged;
    }

    private void HandleLocationChanged(object? sender, LocationChangedEventArgs e)
    {
        this.Track("PageView");
    }


    /// <summary>
    /// Sends a standard Meta Pixel event.
    /// </summary>
    /// <param name="eventName">e.g., "PageView", "AddToCart", "CompleteRegistration"</param>
    /// <param name="eventData">Dictionary of values like "value", "currency", "content_id"</param>
    public void Track(string eventName, object? eventData = null)
    {
        // JS interop cannot run during prerendering, so the event is skipped then rather than
        // failing.
        if(this._renderingContext.IsPrerendering)
        {
            return;
        }

        this._jsRuntime.InvokeVoidAsync("Interop.MetaPixel.SendEvent", eventName, eventData).AndForget();
    }

    /// <summary>
    /// Sends a Custom Meta Pixel event.
    /// Used for specific actions e.g. "view_carfax_report", "click_seller_profile".
    /// </summary>
    public void TrackCustom(string eventName, object? eventData = null)
    {
        if (this._renderingContext.IsPrerendering)
        {
            return;
        }

        // Same as Track, but calls the custom-event interop function.
        this._jsRuntime.InvokeVoidAsync("Interop.MetaPixel.SendCustomEvent", eventName, eventData).AndForget();
    }
}
