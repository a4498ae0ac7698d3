/*
 * Bar component that re-renders whenever the injected connection service reports a connection
 * change. It subscribes in OnInitialized and unsubscribes in Dispose, so the handler is attached
 * exactly as long as the component is alive.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Utility;
using Phoenix.Website.Frontend.Services;
using System;
using System.Collections.Generic;

namespace Phoenix.Website.Frontend.Common;

public class NoConnectionBar : ComponentBase, IDisposable
{
    [Parameter]
    public string ClassName { get; set; } = "";
    
    [Inject]
    protected IConnectionService ConnectionService { get; set; } = default!;

    protected override void OnInitialized()
    {
        ConnectionService.OnIsConnectedChange += ConnectionService_OnIsConnectedChange;
    }

    public void Dispose()
    {
        ConnectionService.OnIsConnectedChange -= ConnectionService_OnIsConnectedChange;
    }

    void ConnectionService_OnIsConnectedChange()
    {
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        List<string> classList = new List<string>();
        classList.Add("no-connection-bar-wrapper");
        // The hidden class is added unless IsConnected is exactly false. An unknown state (null)
        // therefore hides the bar, just like a live connection.
        if (ConnectionService.IsConnected != false)
        {
            classList.Add("hidden");
        }
        var renderClass = StyleUtility.Join(classList);
    }
}
