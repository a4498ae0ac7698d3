/*
 * Breadcrumb container component whose only parameter is its child content.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Breadcrumb;

public partial class Breadcrumb : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
}
