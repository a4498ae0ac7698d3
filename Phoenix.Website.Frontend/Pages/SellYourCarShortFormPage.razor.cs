/*
 * Renders a short sell-your-vehicle form bound to a SubmissionDto draft identified by the "key"
 * query value, auto-saves edits, and submits the draft on a button click. Outside prerendering,
 * the lifecycle methods redirect the legacy path to /sell with its query kept and fetch a draft
 * key when none is present. They then start LoadAsync, which reads the draft, applies any plan
 * from the query and hands the model to the Form. Form changes pass through a 3-second debouncer
 * into SaveAsync, which moves the shared AutoSaveIndicatorService through its states. OnClick
 * validates, cancels any pending auto-save, submits, and replaces the form with the success
 * component. IsLoading, IsBusy and IsCongratulations decide what BuildRenderTree draws.
 */
#pragma warning disable BL0005

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Callback;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.SellYourCarSteps;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Dtos.SellYourCar;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Frontend.Pages;

/// <summary>
/// Both routes map to this page, but the lifecycle methods redirect the second one to /sell.
/// </summary>
[Route("/sell")]
[Route("/sell-your-vehicle/short")]
[SellYourCarShortFormPage.WebAssemblyRenderModeAttribute]
public class SellYourCarShortFormPage : ComponentBase
{
    /// <summary>
    /// An empty Key means no draft exists yet, which makes OnParametersSetAsync request one.
    /// </summary>
    [SupplyParameterFromQuery(Name = "key")]
    public string Key { get; set; } = "";
    /// <summary>
    /// Parsed against ListingSubmissionPlan in LoadAsync; a value that does not parse is ignored.
    /// </summary>
    [SupplyParameterFromQuery(Name = "plan")]
    public string? Plan { get; set; }
    /// <summary>
    /// In demo mode OnParametersSetAsync returns at once, so the key lookup and loading happen only
    /// in OnInitializedAsync.
    /// </summary>
    [Parameter] public bool IsDemo { get; set; }
    [Inject] protected AlertService AlertService { set; get; } = null!;
    [Inject] protected NavigationManager NavigationManager { set; get; } = null!;
    [Inject] protected SellYourCarClient SellYourCarClient { set; get; } = null!;
    [Inject] protected IJSRuntime JSRuntime { set; get; } = null!;
    [Inject] private MetaPixelService MetaPixelService { set; get; } = null!;
    [Inject] protected IRenderingContext RenderingContext { set; get; } = null!;
    [Inject] protected AutoSaveIndicatorService AutoSaveIndicatorService { set; get; } = null!;
    [Inject] protected ILogger<SellYourCarStepsPage> Logger { set; get; } = null!;
    [Inject] private GoogleAnalyticsService GoogleAnalyticsService { set; get; } = null!;

    /// <summary>
    /// Captured from the div rendered above the form or the success panel; OnClick scrolls to it
    /// when validation fails.
    /// </summary>
    private ElementReference scrollTargetElement;
    private bool IsBusy { set; get; }
    /// <summary>
    /// Starts true so the first render shows only the loading markup until LoadAsync finishes.
    /// </summary>
    private bool IsLoading { set; get; } = true;
    private bool IsCongratulations { set; get; }
    private SubmissionDto Model { set; get; } = new SubmissionDto();
    /// <summary>
    /// Assigned by a component reference capture during rendering, so it is only usable after the
    /// form has been rendered.
    /// </summary>
    private Form form = null!;
    /// <summary>
    /// Shared by HandleFormChange and OnClick, so a submit can cancel a queued save.
    /// </summary>
    private readonly Debouncer debouncer = new Debouncer(TimeSpan.FromSeconds(3));

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.AddContent(2, "Sell Your Exotic, Classic, or Collectible Car with Velora Motors");
        }));
        builder.CloseComponent();

        builder.OpenComponent<HeadContent>(3);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(headBuilder =>
        {
            headBuilder.AddMarkupContent(5,
                "<meta property=\"og:title\" content=\"Sell Your Exotic, Classic, or Collectible Car with Velora Motors\">\n" +
                "<meta property=\"og:description\" content=\"Sell your exotic or collectible car with Velora Motors. Reach a global audience of discerning buyers and maximize your return with our expert services.\">");
        }));
        builder.CloseComponent();

        // While loading, the method returns after the title and head content, so neither the form
        // nor the AutoSaveIndicator is rendered.
        if (IsLoading)
        {
            builder.AddMarkupContent(6,
                "<div style=\"height: 100vh;\"><div id=\"app\"><div class=\"loading-progress\">" +
                "<img src=\"Assets/Logos/velora-motors-full-2024-black.svg\" width=\"100\" height=\"100\" alt=\"Loading Velora Motors app...\"></div>\n" +
                "<div class=\"loading-progress-text\"></div></div></div>");
            return;
        }

        builder.OpenElement(7, "section");
        builder.AddAttribute(8, "class", "sell-your-vehicle-container page-container");
        builder.OpenElement(9, "article");
        builder.AddAttribute(10, "class", "container");

        if (IsCongratulations)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "scroll-target");
            builder.AddElementReferenceCapture(13, element => scrollTargetElement = element);
            builder.CloseElement();

            builder.OpenComponent<SellYourCarStepSuccessful>(14);
            builder.CloseComponent();
        }
        else
        {
            // The two branches use separate sequence numbers for their scroll-target divs, so the
            // diff treats them as different elements.
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "scroll-target");
            builder.AddElementReferenceCapture(36, element => scrollTargetElement = element);
            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "steps-list");

            builder.OpenComponent<Form>(17);
            builder.AddComponentParameter(18, "Model", (object)Model);
            // Every change the Form reports goes through HandleFormChange to the debounced
            // auto-save.
            builder.AddComponentParameter(19, "OnChange", EventCallback.Factory.Create(this, SimpleCallback.Create(HandleFormChange)));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(formBuilder =>
            {
                formBuilder.OpenComponent<ContactForm>(21);
                formBuilder.AddComponentParameter(22, "Model", Model);
                formBuilder.CloseComponent();

                formBuilder.OpenComponent<VehicleForm>(23);
                formBuilder.AddComponentParameter(24, "Model", Model);
                formBuilder.AddComponentParameter(25, "AutoFocus", false);
                formBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(26, component => form = (Form)component);
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<Button>(27);
            builder.AddComponentParameter(28, "ClassName", "dark");
            builder.AddComponentParameter(29, "TestId", "submit-application-button");
            builder.AddComponentParameter(30, "Text", "Submit application");
            // Reflects IsBusy on each render, so the button shows as busy while SubmitAsync is
            // pending.
            builder.AddComponentParameter(31, "IsBusy", IsBusy);
            builder.AddComponentParameter(32, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(OnClick)));
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<AutoSaveIndicator>(33);
        builder.CloseComponent();
    }
    
    protected override async Task OnInitializedAsync()
    {
        if (RenderingContext.IsPrerendering)
        { return; }
        
        // The legacy path is redirected before anything loads, so the draft is only ever loaded on
        // /sell.
        if (NavigationManager.Uri.Contains("/sell-your-vehicle/short"))
        {
            // Uri[queryIndex..] keeps the '?', so ".../sell-your-vehicle/short?key=abc&plan=Lux"
            // becomes "/sell?key=abc&plan=Lux".
            var queryIndex = NavigationManager.Uri.IndexOf('?');
            if (queryIndex != -1)
            { NavigationManager.NavigateTo("/sell" + NavigationManager.Uri[queryIndex..], false, false); }
            else 
            { NavigationManager.NavigateTo("/sell", false, false); }

            return;
        }

        if (IsDemo)
        {
            var uri = new Uri(NavigationManager.Uri);
            var query = HttpUtility.ParseQuery(uri.Query);
            // Demo mode reads the key straight from the current URI instead of relying on the
            // query-bound property.
            Key = query.GetValueOrDefault("key", "");

            if (Key == "")
            {
                var result = await SellYourCarClient.GetOrCreateDraftKeyAsync();
                // A null key result leaves Key empty, and the address is still changed to
                // /sell?key= followed by the result value.
                Key = result.Value ?? "";
                NavigationManager.NavigateTo("/sell?key=" + result.Value, false, false);
            }
            
            // Not awaited, so initialization ends while the draft loads and the loading markup
            // stays up.
            LoadAsync().AndForget();
        }
    }

    /// <summary>
    /// Runs on every parameter update, including the query change that a NavigateTo to
    /// /sell?key=... produces, which then reaches LoadAsync.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (RenderingContext.IsPrerendering)
        { return; }
        
        if (IsDemo)
        { return; }
        
        // The key check comes before the legacy-path check, so a legacy URL with no key goes
        // straight to /sell?key=... .
        if (string.IsNullOrEmpty(Key))
        {
            var result = await SellYourCarClient.GetOrCreateDraftKeyAsync();
            NavigationManager.NavigateTo("/sell?key=" + result.Value, false, false);
            return;
        }

        if (NavigationManager.Uri.Contains("/sell-your-vehicle/short"))
        {
            var queryIndex = NavigationManager.Uri.IndexOf('?');
            if (queryIndex != -1)
            { NavigationManager.NavigateTo("/sell" + NavigationManager.Uri[queryIndex..], false, false); }
            else 
            { NavigationManager.NavigateTo("/sell", false, false); }

            return;
        }
        
        LoadAsync().AndForget();
    }

    private async Task OnClick()
    {
        // On failure nothing is sent; the page scrolls to the top marker, where the validation
        // messages begin.
        var valid = form.ValidateAll();
        if (!valid)
        {
            await JSRuntime.InvokeVoidAsync("Interop.Element.ScrollTo", scrollTargetElement);
            return;
        }

        // Cancels any queued draft save so it does not run against a submission that is being
        // finalized.
        debouncer.Cancel();
        IsBusy = true;
        var result = await SellYourCarClient.SubmitAsync(new SaveSubmissionDto { SubmissionKey = Key, Submission = Model });
        IsBusy = false;

        // On error the form stays in place with its data, and only an alert is added.
        if (result.Exception != null)
        {
            AlertService.Add(AlertType.Error, "Sorry, there was a problem on our side. :( Please try again later.");
            StateHasChanged();
            return;
        }
        
        // Switching to the congratulations state replaces the form and button with
        // SellYourCarStepSuccessful; tracking fires only after a successful submit.
        IsCongratulations = true;
        StateHasChanged();
        
        MetaPixelService.TrackCustom("SellYourCarSubmit");
        GoogleAnalyticsService.Track("sell_your_vehicle_submit");
    }

    private async Task LoadAsync()
    {
        IsLoading = true;
        var getResult = await SellYourCarClient.GetDraftAsync(Key);
        IsLoading = false;

        // The not-editable case is checked first because the general exception check below would
        // otherwise catch it with a vaguer message.
        if (getResult.Exception is SubmissionNotEditableException)
        {
            AlertService.Add(AlertType.Error, "Sorry, this submission form cannot be modified anymore.");
            NavigationManager.NavigateTo("/sell-your-vehicle", false, false);
            StateHasChanged();
            return;
        }
        if (getResult.Exception != null)
        {
            AlertService.Add(AlertType.Error, "There was a problem with loading your submission.");
            NavigationManager.NavigateTo("/sell-your-vehicle", false, false);
            StateHasChanged();
            return;
        }
        
        // A missing draft value falls back to an empty SubmissionDto.
        Model = getResult.Value ?? new SubmissionDto();
        
        // For example, plan=Lux or plan=OMG sets professional photography on, plan=Standard sets
        // it off, and any other parsed plan leaves it as the draft had it.
        if (Plan != null && Enum.TryParse<ListingSubmissionPlan>(Plan, out var plan))
        {
            Model.Plan = plan;

            if (plan == ListingSubmissionPlan.Standard)
            { Model.Media.ScheduleProfessionalPhotography = false; }
            else if (plan is ListingSubmissionPlan.Lux or ListingSubmissionPlan.OMG)
            { Model.Media.ScheduleProfessionalPhotography = true; }
        }

        // Renders with IsLoading now false, so the Form is built for the newly loaded Model.
        StateHasChanged();
        await Task.Delay(0);
        
        // Calls Apply on the captured Form for the loaded Model, then renders again to show the
        // result.
        form.Apply();
        StateHasChanged();
    }

    private void HandleFormChange()
    {
        // Each change restarts the 3-second wait, so a burst of edits produces one save after the
        // user pauses.
        debouncer.InvokeAsync(SaveAsync).AndForget();
    }

    private async Task SaveAsync()
    {
        // The indicator moves from Saving to Saved or Error, then back to None.
        AutoSaveIndicatorService.State = AutoSaveState.Saving;

        var result = await SellYourCarClient.SaveDraftAsync(new SaveSubmissionDto
        {
            SubmissionKey = Key,
            Submission = Model
        });

        if (result.Exception != null)
        {
            AutoSaveIndicatorService.State = AutoSaveState.Error;
            
            // A failed auto-save is only logged and shown on the indicator; the draft stays in
            // memory and is sent again with the next change or on submit.
            Logger.LogError("Failed to auto-save submission draft due to exception:\n{Exception}", result.Exception);
        }
        else
        {
            AutoSaveIndicatorService.State = AutoSaveState.Saved;
        }

        // Keeps the Saved or Error state visible for three seconds before clearing it.
        await Task.Delay(3000);
        AutoSaveIndicatorService.State = AutoSaveState.None;
    }

    /// <summary>
    /// Makes the page run interactively in WebAssembly, with prerendering turned off by the false
    /// argument.
    /// </summary>
    private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
    }
}
