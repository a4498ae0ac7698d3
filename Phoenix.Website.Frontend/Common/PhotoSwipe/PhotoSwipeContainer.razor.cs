/*
 * Wraps child gallery items in a single-column gallery container and keeps a reference to that
 * element once it is rendered. HandleTagClicked is exposed to JavaScript through JSInvokable and
 * forwards the tag string to the parent's OnTagClicked callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Extensions;
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using System.Collections.Generic;

namespace Phoenix.Website.Frontend.Common.PhotoSwipe;

public class PhotoSwipe : ComponentBase
{
    ElementReference containerElement;

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public List<string> Tags { get; set; } = new List<string>();

    [Parameter]
    public EventCallback<string> OnTagClicked { get; set; } = default!;

    [Inject]
    protected IJSRuntime JSRuntime { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "pswp-gallery pswp-gallery--single-column");
        __builder.AddAttribute(2, "b-qhc20wmg2h");
        // The reference is filled only after the element has been rendered, so it can't be used
        // during BuildRenderTree.
        __builder.AddElementReferenceCapture(3, reference => containerElement = reference);
        __builder.AddContent(4, ChildContent);
        __builder.CloseElement();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);
    }

    [JSInvokable]
    public async Task HandleTagClicked(string tag)
    {
        // Awaiting lets the JavaScript caller's promise settle only after the parent's handler
        // finishes.
        await OnTagClicked.InvokeAsync(tag);
    }
}
