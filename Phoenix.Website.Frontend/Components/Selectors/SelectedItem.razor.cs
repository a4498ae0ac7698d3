/*
 * Renders a toggleable chip: an icon with text, followed by a delete button. Clicking the chip
 * flips a private IsSelected flag, which adds the "selected" class, while the delete button
 * forwards to the parent's OnClick. The selected state lives only in this instance and is never
 * reported to the parent.
 */
using Phoenix.Website.Frontend.Components.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Phoenix.Website.Frontend.Components.Selectors
{
   public class SelectedItem : ComponentBase
   {
      private const string CssScope = "b-zftfyxv6q5";

      [Parameter]
      public string? Icon { get; set; }

      [Parameter]
      public string? Text { get; set; }

      [Parameter]
      public EventCallback OnClick { get; set; }

      /// <summary>
      /// Starts false and is changed only by OnSelectItem.
      /// </summary>
      private bool IsSelected { get; set; }

      private void OnSelectItem()
      {
         IsSelected = !IsSelected;
      }

      protected override void BuildRenderTree(RenderTreeBuilder builder)
      {
         builder.OpenElement(0, "div");
         // Unselected items keep a trailing space in the class value, which browsers ignore.
         builder.AddAttribute(1, "class", "selected-item-wrapper " + (IsSelected ? "selected" : ""));
         builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSelectItem));
         builder.AddAttribute(3, CssScope);

         builder.OpenComponent<ImageWithText>(4);
         builder.AddComponentParameter(5, "Image", Icon);
         builder.AddComponentParameter(6, "Text", Text);
         builder.CloseComponent();

         builder.AddMarkupContent(7, "\n\t");

         builder.OpenComponent<Button>(8);
         builder.AddComponentParameter(9, "ClassName", "icon");
         builder.AddComponentParameter(10, "Image", "/Assets/Icons/delete.svg");
         // Wraps the parent's callback with this component as receiver, so this chip re-renders
         // after the parent's handler runs.
         builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create(this, OnClick));
         builder.CloseComponent();

         builder.CloseElement();
      }
   }
}
