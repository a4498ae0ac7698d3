/*
 * Hosts a reCAPTCHA v2 widget. After the first render it passes its own div, the configured site
 * key and a .NET object reference to a script function. Script then calls the three invokable
 * methods to pass success tokens, expiry and errors to the parent's callbacks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Shared.Settings;

namespace Phoenix.Website.Frontend.Components;

public class ReCaptchaV2 : ComponentBase
{
    [Parameter]
    public string ClassName { get; set; } = "";

    [Parameter]
    public EventCallback<string> OnSuccess { get; set; }

    [Parameter]
    public EventCallback OnError { get; set; }

    [Parameter]
    public EventCallback OnExpired { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    [Inject]
    private SharedSettings SharedSettings { get; set; }

    private ElementReference element;

    /// <summary>
    /// The element reference is only filled once the div exists in the DOM, so the script call has
    /// to wait for a render. Limiting it to the first render keeps the widget from being drawn
    /// again.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await JSRuntime.InvokeVoidAsync(
                "Interop.ReCaptcha.RenderV2",
                element,
                this.SharedSettings.ReCaptcha.SiteKeyV2,
                DotNetObjectReference.Create(this)
            );
        }
    }

    [JSInvokable]
    public void HandleReCaptchaCallback(string token)
    {
        // The callback task goes to AndForget instead of being awaited, so this invokable method
        // returns at once.
        OnSuccess.InvokeAsync(token).AndForget();
    }

    [JSInvokable]
    public void HandleReCaptchaExpiredCallback()
    {
        OnExpired.InvokeAsync().AndForget();
    }

    [JSInvokable]
    public void HandleReCaptchaErrorCallback()
    {
        OnError.InvokeAsync().AndForget();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", ClassName);
        __builder.AddElementReferenceCapture(2, (__value) => {
         element = __value;
        }
        );
        __builder.CloseElement();
    }
}
