/*
 * A tab page registers itself with its cascading TabControl parent during initialization. It
 * carries the text, subtext, image, symbol, class and content that the tab displays.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Tabs
{
    public partial class TabPage : ComponentBase
    {
        [CascadingParameter] private TabControl? Parent { get; set; }

        [Parameter] public string? Image { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string? SubText { get; set; }
        [Parameter] public string? Symbol { get; set; }
        [Parameter] public string? TabClassName { get; set; }
        [Parameter]public RenderFragment? ChildContent { get; set; }

        protected override void OnInitialized()
        {
            // A page placed outside a TabControl fails here, so AddPage is never called on a null
            // parent.
            if (Parent == null)
            {
                throw new ArgumentNullException(nameof(Parent),
                    $"{nameof(TabPage)} must exist within a {nameof(TabControl)}");
            }
            
            base.OnInitialized();
            Parent.AddPage(this);
        }
    }
}
