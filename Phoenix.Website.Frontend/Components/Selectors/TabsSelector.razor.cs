/*
 * Wraps caller-supplied content in a titled selector group: an optional h3 heading, then a
 * "slected-container" div holding ChildContent as given. It keeps no state and raises no events of
 * its own.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Selectors
{
  public class TabsSelector : ComponentBase
  {
    private const string CssScope = "b-zfs543v7dn";

    [Parameter]
    public string? Title { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenElement(0, "div");
      builder.AddAttribute(1, "class", "selector-group");
      builder.AddAttribute(2, CssScope);

      // The heading is skipped only for null; an empty Title still renders an empty h3.
      if (Title != null)
      {
        builder.OpenElement(3, "h3");
        builder.AddAttribute(4, "class", "heading-3");
        builder.AddAttribute(5, CssScope);
        builder.AddContent(6, Title);
        builder.CloseElement();
      }

      builder.OpenElement(7, "div");
      builder.AddAttribute(8, "class", "slected-container");
      builder.AddAttribute(9, CssScope);
      builder.AddContent(10, ChildContent);
      builder.CloseElement();

      builder.CloseElement();
    }
  }
}
