/*
 * Bridges browser window events into .NET events through JavaScript interop. The constructor
 * starts an unawaited initialization that gives JavaScript a reference to this instance and reads
 * the starting window size. Until that finishes, Width and Height stay zero. The JSInvokable
 * handlers are the entry points JavaScript calls back into, and each raises its matching event.
 * Mouse subscription and termination are plain calls to named Interop.DOMWindowService functions.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using System;
using System.Threading.Tasks;

namespace Phoenix.Base.Frontend.Services
{
    /// <summary>
    /// Service to check information about the DOM Window context
    /// </summary>
    public class DOMWindowService : IDOMWindowService, IAsyncDisposable
    {

        private IJSRuntime JSRuntime { get; }
        private ILogger<DOMWindowService> Logger { get; set; }


        public event DOMWindowServiceDelegate? OnResize;
        public event DOMWindowServiceScrollDelegate? OnScroll;

        public event DOMWindowServiceKeyDelegate? OnKeyDown;
        public event DOMWindowServiceKeyDelegate? OnKeyUp;
        public event DOMWindowServiceMouseDelegate? OnMouseUp;
        public event DOMWindowServiceMouseDelegate? OnMouseDown;
        public event DOMWindowServiceMouseDelegate? OnMouseMove;
        public event DOMWindowServiceMessageDelegate? OnMessage;

        public int Width { get; private set; }
        public int Height { get; private set; }

        private class InitialData
        {
            public int Width { get; set; }
            public int Height { get; set; }
        }


        public DOMWindowService(IJSRuntime jSRuntime, ILogger<DOMWindowService> logger)
        {
            JSRuntime = jSRuntime;
            Logger = logger;

            // A constructor cannot await, so initialization runs fire-and-forget and any failure
            // is only written to standard error by AndForget.
            InitializeAsync().AndForget();
        }

        public void SubscribeMouseEvents()
        {
            // This call is not awaited, so an interop failure is only reported on standard error.
            JSRuntime.InvokeVoidAsync("Interop.DOMWindowService.SubscribeMouseEvents").AndForget();
        }

        public void UnsubscribeMouseEvents()
        {
            JSRuntime.InvokeVoidAsync("Interop.DOMWindowService.UnsubscribeMouseEvents").AndForget();
        }

        /// <summary>
        /// Called from JavaScript through the DotNetObjectReference passed in InitializeAsync;
        /// subscribers receive the key string unchanged.
        /// </summary>
        [JSInvokable]
        public void HandleKeyDown(string pressedKey)
        {
            OnKeyDown?.Invoke(pressedKey);
        }

        [JSInvokable]
        public void HandleKeyUp(string pressedKey)
        {
            OnKeyUp?.Invoke(pressedKey);
        }


        /// <summary>
        /// Width and Height are stored before OnResize fires, so handlers that read them see the
        /// new size.
        /// </summary>
        [JSInvokable]
        public void HandleResize(int width, int height)
        {
            Width = width;
            Height = height;
            OnResize?.Invoke();
        }

        [JSInvokable]
        public void HandleMouseUp(int x, int y)
        {
            OnMouseUp?.Invoke(x, y);
        }

        [JSInvokable]
        public void HandleMouseDown(int x, int y)
        {
            OnMouseDown?.Invoke(x, y);
        }

        [JSInvokable]
        public void HandleMouseMove(int x, int y)
        {
            OnMouseMove?.Invoke(x, y);
        }

        [JSInvokable]
        public void HandleScroll(int windowY)
        {
            OnScroll?.Invoke(windowY);
        }

        [JSInvokable]
        public void HandleMessage(string origin, string data)
        {
            OnMessage?.Invoke(origin, data);
        }


        private async Task InitializeAsync()
        {
            InitialData initialData = await JSRuntime.InvokeAsync<InitialData>(
                "Interop.DOMWindowService.Initialize", 
                DotNetObjectReference.Create(this)
            );
            Width = initialData.Width;
            Height = initialData.Height;
            // Calls HandleResize so OnResize subscribers learn the initial size; the two
            // assignments above are repeated inside it.
            HandleResize(Width, Height);
        }

        /// <summary>
        /// Unlike the other interop calls this one is awaited, so a failure reaches whoever
        /// disposes the service.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            await JSRuntime.InvokeVoidAsync("Interop.DOMWindowService.Terminate");
        }
    }
}
