/*
 * Renders the whole HTML document as a component: head metadata, stylesheets, tracking and consent
 * scripts, the routed app inside the body, and a JSON script element holding the current
 * application state. OnInitializedAsync loads that state through the injected
 * IApplicationStateProvider before marking the rendering context ready. BuildRenderTree then
 * serializes StateProvider.State into the page, so the JSON written out is whatever the provider
 * holds after loading. Indexing meta tags depend on the current navigation path. Local stylesheet
 * and script URLs carry the build timestamp as a query string.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Shared.Services;
using System.Text.Json;

// ReSharper disable RedundantNameQualifier

namespace Phoenix.Website.Frontend;

/// <summary>
/// Base Component
/// </summary>
public class App : ComponentBase
{
    /// <summary>
    /// Set by the component framework through injection before OnInitializedAsync runs; the null!
    /// initializer only silences nullable warnings, and the same holds for the three properties
    /// below.
    /// </summary>
    [Inject]
    protected IApplicationStateProvider StateProvider { get; set; } = null!;

    [Inject]
    protected IRenderingContext RenderingContext { get; set; } = null!;

    [Inject]
    protected NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    protected IJSRuntime JSRuntime { get; set; } = null!;

    /// <summary>
    /// Ready is called only after LoadAsync completes; if LoadAsync throws, Ready is skipped and
    /// the exception surfaces from component initialization.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await StateProvider.LoadAsync();
        RenderingContext.Ready();
    }

    /// <summary>
    /// Each builder call carries a sequence number that Blazor uses to match frames between
    /// renders; the numbers here are constants that rise through the method, so any added frame
    /// needs its own distinct constant.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "<!DOCTYPE html>\n");
        __builder.OpenElement(1, "html");
        __builder.AddAttribute(2, "lang", "en");
        __builder.OpenElement(3, "head");
        __builder.AddMarkupContent(4, "<meta charset=\"utf-8\">\n\t<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=no\">");

        // Only the site root gets index/follow tags for crawlers; any other path, e.g. a relative
        // path of "/about", takes the else branch and emits noindex, nofollow. The two branches
        // use different sequence numbers, 5 and 6, so the diff treats them as different content.
        if (NavigationManager.GetRelativePath() == "/")
        {
            __builder.AddMarkupContent(5, "<meta name=\"robots\" content=\"index, follow\">\n\t\t<meta name=\"googlebot\" content=\"index, follow, max-snippet:-1, max-image-preview:large, max-video-preview:-1\">\n\t\t<meta name=\"bingbot\" content=\"index, follow, max-snippet:-1, max-image-preview:large, max-video-preview:-1\">");
        }
        else
        {
            __builder.AddMarkupContent(6, "<meta name=\"robots\" content=\"noindex, nofollow\">");
        }

        __builder.AddMarkupContent(7, "<base href=\"/\">\n\n\n\n\t\n\t<link rel=\"apple-touch-icon\" sizes=\"152x152\" href=\"Assets/Favicon/apple-touch-icon.png\">\n\t<link rel=\"icon\" type=\"image/x-icon\" href=\"Assets/Favicon/favicon.ico\">\n\t<link rel=\"icon\" type=\"image/png\" sizes=\"32x32\" href=\"Assets/Favicon/favicon-32x32.png\">\n\t<link rel=\"icon\" type=\"image/png\" sizes=\"16x16\" href=\"Assets/Favicon/favicon-16x16.png\">\n\t<link rel=\"manifest\" href=\"Assets/Favicon/site.webmanifest\">\n\t<link rel=\"mask-icon\" href=\"Assets/Favicon/safari-pinned-tab.svg\" color=\"#fff\">\n\t<meta name=\"msapplication-TileColor\" content=\"#1e1e1e\">\n\t<meta name=\"theme-color\" content=\"#fff\">\n\n\t\n\t<link href=\"css/bootstrap/bootstrap.min.css\" rel=\"stylesheet\">\n\t");
        __builder.OpenElement(8, "link");
        // Appending BuildInfo.DateTime as the t query value gives the stylesheet a different URL
        // whenever that value changes, so a cached copy from an earlier value is not reused; the
        // scoped stylesheet and the two local scripts below use the same suffix.
        __builder.AddAttribute(9, "href", "/Styles/Application.css?t=" + Phoenix.Website.Frontend.BuildInfo.DateTime);
        __builder.AddAttribute(10, "rel", "stylesheet");
        __builder.CloseElement();
        __builder.AddMarkupContent(11, "\n\t");
        __builder.OpenElement(12, "link");
        __builder.AddAttribute(13, "href", "/phoenix.website.frontend.styles.css?t=" + Phoenix.Website.Frontend.BuildInfo.DateTime);
        __builder.AddAttribute(14, "rel", "stylesheet");
        __builder.CloseElement();
        __builder.AddMarkupContent(15, "\n\n\t");
        // HeadOutlet renders head content supplied by page components; giving it the
        // InteractiveWebAssembly render mode lets that content update once the WebAssembly runtime
        // is running.
        __builder.OpenComponent<Microsoft.AspNetCore.Components.Web.HeadOutlet>(16);
        __builder.AddComponentRenderMode(RenderMode.InteractiveWebAssembly);
        __builder.CloseComponent();
        __builder.AddMarkupContent(17, "\n\n\t\n\t<link rel=\"stylesheet\" href=\"https://use.typekit.net/TYPEKIT_KIT_ID.css\">\n\n\n\t");
        __builder.AddMarkupContent(18, "<script>\n\t\t\t!function(f,b,e,v,n,t,s)\n\t\t\t{if(f.fbq)return;n=f.fbq=function(){n.callMethod?\n\t\t\tn.callMethod.apply(n,arguments):n.queue.push(arguments)};\n\t\t\tif(!f._fbq)f._fbq=n;n.push=n;n.loaded=!0;n.version='2.0';\n\t\t\tn.queue=[];t=b.createElement(e);t.async=!0;\n\t\t\tt.src=v;s=b.getElementsByTagName(e)[0];\n\t\t\ts.parentNode.insertBefore(t,s)}(window, document,'script',\n\t\t\t'https://connect.facebook.net/en_US/fbevents.js');\n\t\t\tfbq('init', 'META_PIXEL_ID');\n\t\t\tfbq('track', 'PageView');\n\t    </script>\n\n\t\t\n        ");
        // A script of type text/plain is not executed by the browser; the data-cookieconsent
        // attribute marks it for the consent script loaded near the end of the body, which can
        // enable it under the statistics category.
        __builder.AddMarkupContent(19, "<script type=\"text/plain\" data-cookieconsent=\"statistics\">\n             (function(h,o,t,j,a,r){\n                 h.hj=h.hj||function(){(h.hj.q=h.hj.q||[]).push(arguments)};\n                 h._hjSettings={hjid:'HOTJAR_SITE_ID',hjsv:6};\n                 a=o.getElementsByTagName('head')[0];\n                 r=o.createElement('script');r.async=1;\n                 r.src=t+h._hjSettings.hjid+j+h._hjSettings.hjsv;\n                 a.appendChild(r);\n             })(window,document,'https://static.hotjar.com/c/hotjar-','.js?sv=');\n        </script>\n\n\t\t\t\t\n        \t\t<script async src=\"https://www.googletagmanager.com/gtag/js?id=GA_MEASUREMENT_ID\"></script>\n\n        \t\t");
        __builder.AddMarkupContent(20, "<script>\n                \twindow.dataLayer = window.dataLayer || [];\n                \tfunction gtag(){dataLayer.push(arguments);}\n                \tgtag('js', new Date());\n                \tgtag('config', 'GA_MEASUREMENT_ID');\n                </script>\n\n\t");
        __builder.AddMarkupContent(21, "<noscript><img height=\"1\" width=\"1\" style=\"display:none\" src=\"https://www.facebook.com/tr?id=META_PIXEL_ID&ev=PageView&noscript=1\"></noscript>");
        __builder.CloseElement();
        __builder.AddMarkupContent(22, "\n\n");
        __builder.OpenElement(23, "body");
        __builder.OpenElement(24, "div");
        __builder.AddAttribute(25, "id", "app");
        // The routed application is placed inside the div with id app and receives no parameters
        // here.
        __builder.OpenComponent<AppRoutes>(26);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(27, "\n\n\n");
        __builder.AddMarkupContent(28, "<div id=\"blazor-error-ui\">\n\tAn unhandled error has occurred.\n\t<a class=\"reload\">Reload</a>\n\t<a class=\"dismiss\">🗙</a></div>\n\n<script src=\"https://js.stripe.com/v3/\"></script>\n\n\n<link rel=\"stylesheet\" href=\"https://cdn.jsdelivr.net/npm/swiper@11/swiper-bundle.min.css\">\n<script src=\"https://cdn.jsdelivr.net/npm/swiper@11/swiper-bundle.min.js\"></script>\n\n\n<link type=\"text/css\" rel=\"stylesheet\" href=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/css/lightgallery-bundle.css\">\n<link type=\"text/css\" rel=\"stylesheet\" href=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/css/lg-video.min.css\">\n<link type=\"text/css\" rel=\"stylesheet\" href=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/css/lg-thumbnail.min.css\">\n<link type=\"text/css\" rel=\"stylesheet\" href=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/css/lg-fullscreen.min.css\">\n<link type=\"text/css\" rel=\"stylesheet\" href=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/css/lg-zoom.min.css\">\n<script src=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/plugins/zoom/lg-zoom.min.js\"></script>\n<script src=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/plugins/thumbnail/lg-thumbnail.min.js\"></script>\n<script src=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/plugins/video/lg-video.min.js\"></script>\n<script src=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/plugins/fullscreen/lg-fullscreen.min.js\"></script>\n<script src=\"https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/lightgallery.min.js\"></script>\n\n<script id=\"Cookiebot\" src=\"https://consent.cookiebot.com/uc.js\" data-cbid=\"COOKIEBOT_DOMAIN_GROUP_ID\" type=\"text/javascript\"></script>\n\n\t\t");
        __builder.OpenElement(29, "script");
        __builder.AddAttribute(30, "id", "application-state");
        __builder.AddAttribute(31, "type", "application/json");
        // Casting to MarkupString writes the serialized state without HTML encoding, so the
        // element's text is the exact JSON produced by JsonSerializer with default options; type
        // application/json keeps the browser from running it as script.
        __builder.AddContent(32, (Microsoft.AspNetCore.Components.MarkupString)(JsonSerializer.Serialize(StateProvider.State)));
        __builder.CloseElement();
        __builder.AddMarkupContent(33, "\n\n\t\t");
        __builder.OpenElement(34, "script");
        __builder.AddAttribute(35, "src", "scripts/main3.js?t=" + Phoenix.Website.Frontend.BuildInfo.DateTime);
        __builder.CloseElement();
        __builder.AddMarkupContent(36, "\n\t\t");
        __builder.OpenElement(37, "script");
        __builder.AddAttribute(38, "src", "scripts/InputMemory.js?t=" + Phoenix.Website.Frontend.BuildInfo.DateTime);
        __builder.CloseElement();
        // The framework script comes after the two local scripts; scripts without async or defer
        // run in document order, so those run before it.
        __builder.AddMarkupContent(39, "\n\n<script src=\"_framework/blazor.webassembly.js\"></script>");
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
