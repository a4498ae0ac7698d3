/*
 * Drives reCAPTCHA through JavaScript interop functions: InitializeAsync passes the site key from
 * the shared settings, TerminateAsync calls the script's Terminate function, and ExecuteAsync
 * returns the string the script produces.
 */
using Microsoft.JSInterop;
using Phoenix.Website.Shared.Services;
using Phoenix.Website.Shared.Settings;

namespace Phoenix.Website.Frontend.Services;

public class ReCaptchaClientService : IReCaptchaClientService
{
    protected IJSRuntime JSRuntime { get; }
    protected SharedSettings SharedSettings { get; }

    public ReCaptchaClientService(IJSRuntime jsRuntime, SharedSettings sharedSettings)
    {
        JSRuntime = jsRuntime;
        SharedSettings = sharedSettings;
    }

    public async Task InitializeAsync()
    {
        await JSRuntime.InvokeVoidAsync("Interop.ReCaptcha.InitializeAsync", SharedSettings.ReCaptcha.SiteKey);
    }

    public async Task TerminateAsync()
    {
        await JSRuntime.InvokeVoidAsync("Interop.ReCaptcha.Terminate");
    }

    public async Task<string> ExecuteAsync(string token)
    {
        // The returned string comes straight from the script's ExecuteAsync function.
        return await JSRuntime.InvokeAsync<string>("Interop.ReCaptcha.ExecuteAsync");
    }
}
