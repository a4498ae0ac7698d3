/*
 * Sends analytics events, fire-and-forget, through JS interop to the browser function
 * "Interop.GoogleAnalytics.SendEvent".
 */
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;

namespace Phoenix.Website.Frontend.Services
{
    public class GoogleAnalyticsService
    {
        private IJSRuntime jsRuntime;
        private IRenderingContext renderingContext;

        public GoogleAnalyticsService(IJSRuntime _jsRuntime, IRenderingContext _renderingContext)
        {
            jsRuntime = _jsRuntime;
            renderingContext = _renderingContext;
        }

        public void Track(string eventName, object? eventData = null)
        {
            // Skipped during prerendering, when JS interop cannot run.
            if (renderingContext.IsPrerendering) return;
            jsRuntime.InvokeVoidAsync("Interop.GoogleAnalytics.SendEvent", eventName, eventData).AndForget();
        }
    }
}
