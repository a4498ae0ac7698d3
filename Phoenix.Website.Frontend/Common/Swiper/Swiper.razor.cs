/*
 * Blazor wrapper around a JavaScript slider. Swiper renders the container, a wrapper holding
 * SwiperSlide children, and optional pagination and prev/next buttons. On the first render it asks
 * Interop.Swiper.Create to build the slider on the captured element. Later calls (next, previous,
 * update) pass the same element reference so the script can find that instance. The configuration
 * classes are plain data sent through JS interop, and their lowercase property names are what end
 * up in the JSON.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Common.Swiper;

/// <summary>
/// Option bag for the slider; the nullable members let unset options stay null rather than take a
/// default value.
/// </summary>
public class SwiperConfiguration
{ 
    public string name { get; set; } = default!;
    public string direction { get; set; } = default!;
    public int? slidesPerView { get; set; }
    public bool? mousewheel { get; set; }
    public bool? slideNext { get; set; }
    public bool? slidePrev { get; set; }
    public bool? allowTouchMove { get; set; }
    public string effect { get; set; } = default!;
    public bool? preloadImages { get; set; }
    public int? spaceBetween { get; set; }
    public bool? loop { get; set; }
    public SwiperPaginationConfiguration pagination { get; set; } = default!;
    /// <summary>
    /// Int keys are written as JSON property names; for example, key 768 becomes "768".
    /// </summary>
    public Dictionary<int, SwiperBreakpointConfiguration> breakpoints { get; set; } = default!;
}

public class SwiperPaginationConfiguration
{
    public string el { get; set; } = default!;
    public bool? clickable { get; set; }
}

public class SwiperBreakpointConfiguration
{
    public int? slidesPerView { get; set; }
    public int? spaceBetween { get; set; }
    public int? slidesOffsetBefore { get; set; }
    public int? slidesOffsetAfter { get; set; }
}

public class SwiperSlide : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "swiper-slide");
        __builder.AddContent(2, ChildContent);
        __builder.CloseElement();
    }
}

public class Swiper : ComponentBase
{
    ElementReference containerElement;

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string ClassName { get; set; } = default!;

    [Parameter]
    public string Name { get; set; } = default!;

    [Parameter]
    public int SlidesPerView { get; set; } = 1;

    [Parameter]
    public string Direction { get; set; } = "horizontal";

    [Parameter]
    public bool HasPrevButton { get; set; } = false;

    [Parameter]
    public bool HasNextButton { get; set; } = false;

    [Parameter]
    public bool HasPagination { get; set; } = true;

    [Parameter]
    public bool Loop { get; set; } = false;

    [Inject]
    protected IJSRuntime JSRuntime { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // ClassName defaults to null, and concatenating null yields just "swiper-container " with
        // a trailing space.
        __builder.AddAttribute(1, "class", "swiper-container " + ClassName);
        __builder.AddAttribute(2, "b-yrw0eu39ba");
        __builder.AddElementReferenceCapture(3, reference => containerElement = reference);

        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "swiper-wrapper");
        __builder.AddAttribute(6, "b-yrw0eu39ba");
        __builder.AddContent(7, ChildContent);
        __builder.CloseElement();

        if (HasPagination)
        {
            // HasPagination defaults to true, so the pagination markup appears unless it is turned
            // off.
            __builder.AddMarkupContent(8, "<div class=\"swiper-pagination\" b-yrw0eu39ba></div>");
        }

        if (HasPrevButton)
        {
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "swiper-button swiper-button-prev");
            // Button clicks call the same public SlidePrev and SlideNext methods that a parent
            // could call through a component reference.
            __builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SlidePrev));
            __builder.AddAttribute(12, "b-yrw0eu39ba");
            __builder.CloseElement();
        }

        if (HasNextButton)
        {
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "swiper-button swiper-button-next");
            __builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SlideNext));
            __builder.AddAttribute(16, "b-yrw0eu39ba");
            __builder.CloseElement();
        }

        __builder.CloseElement();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // The element reference is valid only after rendering, so creation waits for
        // OnAfterRenderAsync and runs once, on the first render.
        if (firstRender)
        {
            // Only slidesPerView, direction, name and loop are set; every other option stays null.
            SwiperConfiguration conf = new SwiperConfiguration()
            {
                slidesPerView = SlidesPerView,
                direction = Direction,
                name = Name,
                loop = Loop,
            };
            await JSRuntime.InvokeVoidAsync("Interop.Swiper.Create", containerElement, conf);
        }
    }

    public void SlideNext()
    {
        // The returned task is discarded, so the method returns at once and any script error is
        // not observed here.
        _ = JSRuntime.InvokeVoidAsync("Interop.Swiper.SlideNext", containerElement);
    }

    public void SlidePrev()
    {
        _ = JSRuntime.InvokeVoidAsync("Interop.Swiper.SlidePrev", containerElement);
    }


    public void UpdateSlides()
    {
        // The call isn't awaited; its task is handed to AndForget.
        JSRuntime.InvokeVoidAsync("Interop.Swiper.UpdateSlides", containerElement).AndForget();
    }
}
