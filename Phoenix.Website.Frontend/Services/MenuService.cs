/*
 * Tracks whether the desktop and mobile menus are open, raising a change event and toggling page
 * CSS classes through JS interop whenever a state actually changes. Any navigation closes both
 * menus through the LocationChanged handler subscribed in the constructor, and Dispose removes
 * that subscription.
 */
namespace Phoenix.Website.Frontend.Services
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.JSInterop;
    using Phoenix.Base.Frontend.Extensions;
    using System;

    public class MenuService : IDisposable
    {
        protected IJSRuntime JSRuntime { get; set; }
        protected NavigationManager NavigationManager { get; set; }

        private bool isDesktopVisible;
        private bool isMobileVisible;

        public event Action? OnIsDesktopVisibleChange;
        public event Action? OnIsMobileVisibleChange;

        public bool IsDesktopVisible
        {
            get
            {
                return this.isDesktopVisible;
            }
            set
            {
                // Assigning the current value does nothing, so the event and the interop call run
                // only on a real change; the event fires before the class is updated.
                if(value == this.isDesktopVisible)
                {
                    return;
                }
                this.isDesktopVisible = value;

                this.OnIsDesktopVisibleChange?.Invoke();

                if (this.isDesktopVisible)
                {
                    // The interop task goes to AndForget instead of being awaited, which keeps the
                    // setter synchronous.
                    this.JSRuntime.InvokeVoidAsync("Interop.Body.AddClass", "desktop-menu-open").AndForget();
                }
                else
                {
                    this.JSRuntime.InvokeVoidAsync("Interop.Body.RemoveClass", "desktop-menu-open").AndForget();
                }

            }
        }

        public bool IsMobileVisible
        {
            get
            {
                return this.isMobileVisible;
            }
            set
            {
                if (value == this.isMobileVisible)
                {
                    return;
                }
                this.isMobileVisible = value;

                this.OnIsMobileVisibleChange?.Invoke();

                // The mobile menu also adds or removes a "close" class through a second interop
                // function, alongside the body class.
                if (this.isMobileVisible)
                {
                    this.JSRuntime.InvokeVoidAsync("Interop.Body.AddClass", "mobile-menu-open").AndForget();
                    this.JSRuntime.InvokeVoidAsync("Interop.Body.AddMainClass", "close").AndForget();
                }
                else
                {
                    this.JSRuntime.InvokeVoidAsync("Interop.Body.RemoveClass", "mobile-menu-open").AndForget();
                    this.JSRuntime.InvokeVoidAsync("Interop.Body.RemoveMainClass", "close").AndForget();
                }
            }
        }

        public bool IsProfileMenu { get; set; }

        public MenuService(IJSRuntime jsRuntime, NavigationManager navigationManager)
        {
            this.JSRuntime = jsRuntime;
            this.NavigationManager = navigationManager;
            this.NavigationManager.LocationChanged += this.NavigationManager_LocationChanged;
        }

        public void Dispose()
        {
            // Without this, NavigationManager would keep the instance reachable through the
            // handler and go on closing menus after disposal.
            this.NavigationManager.LocationChanged -= this.NavigationManager_LocationChanged;
        }

        private void NavigationManager_LocationChanged(object? sender, LocationChangedEventArgs e)
        {
            // Going through the setters means events and interop calls run only for menus that
            // were open.
            this.IsDesktopVisible = false;
            this.IsMobileVisible = false;
        }
    }
}
