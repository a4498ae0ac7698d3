/*
 * Renders a titled group with a searchable dropdown and, below it, a container for caller-supplied
 * tabs. The dropdown's icon and badge come from parameters, but its list is fixed. That list holds
 * four SelectItem entries, each given only a flag image, with no text or click handler set here.
 * ChildContent is placed unchanged in the tabs-container div, so the caller decides what the tabs
 * are and how they relate to the dropdown.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Dropdowns;
using Phoenix.Website.Frontend.Components.Forms;

namespace Phoenix.Website.Frontend.Components.Selectors
{
  public class SelectorWithTabs : ComponentBase
  {
     private const string CssScope = "b-bikl2wilak";

     [Parameter]
     public string? Title { get; set; }

     [Parameter]
     public string? Icon { get; set; }

     /// <summary>
     /// Passed to the dropdown as its Badge; being a string, its formatting is left to the caller.
     /// </summary>
     [Parameter]
     public string? Counter { get; set; }

     [Parameter]
     public RenderFragment? ChildContent { get; set; }

     protected override void BuildRenderTree(RenderTreeBuilder builder)
     {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "selector-group");
        builder.AddAttribute(2, CssScope);

        if (Title != null)
        {
           builder.OpenElement(3, "h3");
           builder.AddAttribute(4, "class", "heading-3");
           builder.AddAttribute(5, CssScope);
           builder.AddContent(6, Title);
           builder.CloseElement();
        }

        builder.OpenComponent<SelectorDropdown>(7);
        builder.AddComponentParameter(8, "ClassName", "input ");
        builder.AddComponentParameter(9, "Image", Icon);
        builder.AddComponentParameter(10, "Text", "Select");
        // Id and search placeholder are fixed, so two instances on one page share the Id "states".
        builder.AddComponentParameter(11, "Id", "states");
        builder.AddComponentParameter(12, "Badge", Counter);
        builder.AddComponentParameter(13, "HasSearch", true);
        builder.AddComponentParameter(14, "Placeholder", "Search state");
        // Dropdown content is nested fragments: the SelectList wraps the items and is built when
        // SelectorDropdown renders its ChildContent.
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(dropdownBuilder =>
        {
           dropdownBuilder.OpenComponent<SelectList>(16);
           dropdownBuilder.AddAttribute(17, "ChildContent", (RenderFragment)(listBuilder =>
           {
              // Each entry sets only Image; every other SelectItem parameter keeps its default.
              listBuilder.OpenComponent<SelectItem>(18);
              listBuilder.AddComponentParameter(19, "Image", "/Assets/Countries/USA.svg");
              listBuilder.CloseComponent();

              listBuilder.AddMarkupContent(20, "\n\t\t\t");

              listBuilder.OpenComponent<SelectItem>(21);
              listBuilder.AddComponentParameter(22, "Image", "/Assets/Countries/CAN.svg");
              listBuilder.CloseComponent();

              listBuilder.AddMarkupContent(23, "\n\t\t\t");

              listBuilder.OpenComponent<SelectItem>(24);
              listBuilder.AddComponentParameter(25, "Image", "/Assets/Countries/ESP.svg");
              listBuilder.CloseComponent();

              listBuilder.AddMarkupContent(26, "\n\t\t\t");

              listBuilder.OpenComponent<SelectItem>(27);
              listBuilder.AddComponentParameter(28, "Image", "/Assets/Countries/GBR.svg");
              listBuilder.CloseComponent();
           }));
           dropdownBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(29, "\n\t");

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "tabs-container");
        builder.AddAttribute(32, CssScope);
        // A null ChildContent adds nothing, leaving the container empty.
        builder.AddContent(33, ChildContent);
        builder.CloseElement();

        builder.CloseElement();
     }
  }
}
