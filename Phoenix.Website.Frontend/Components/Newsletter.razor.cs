/*
 * Shows a newsletter dialog whenever NewsletterService raises OnPopupShown, and reports every
 * visibility change of that dialog back to the service. The component subscribes to the service
 * event during initialization and unsubscribes when it is disposed. The dialog instance comes from
 * a reference capture, so showing it relies on the component having rendered first.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using System;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Components;

public class Newsletter : ComponentBase, IDisposable
{
  [Inject] private NewsletterService NewsletterService { get; set; }
  [Inject] private UserService UserService { get; set; }
  private NewsletterDialog newsletterDialog = null!;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<NewsletterDialog>(0);
    builder.AddComponentParameter(1, "OnIsVisibleChanged", EventCallback.Factory.Create<bool>(this, HandleVisibilityChangeAsync));
    builder.AddComponentReferenceCapture(2, reference => newsletterDialog = (NewsletterDialog)reference);
    builder.CloseComponent();
  }

  protected override async Task OnInitializedAsync()
  {
    NewsletterService.OnPopupShown += HandlePopUpShown;
  }

  private void HandlePopUpShown()
  {
    // The event is a synchronous Action, so the async show is started and not awaited.
    ShowPopUpAsync().AndForget();
  }

  private async Task ShowPopUpAsync()
  {
    await newsletterDialog.ShowAsync();
  }

  private async Task HandleVisibilityChangeAsync(bool value)
  {
    await NewsletterService.NewsletterPopUpActivityReportAsync(value);
  }

  public void Dispose()
  {
    // Removing the handler stops the service event from keeping this component alive or calling
    // into it after disposal.
    NewsletterService.OnPopupShown -= HandlePopUpShown;
  }
}
