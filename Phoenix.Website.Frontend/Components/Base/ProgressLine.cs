/*
 * Shows a shrinking line for the last two minutes before EndTime, re-rendering on each
 * TimerService tick. Width is the remaining time as a share of a fixed 120-second span, and the
 * class switches to 'one-min' once a minute or less remains. It subscribes to the tick in
 * OnInitialized and unsubscribes in Dispose.
 */
namespace Phoenix.Website.Frontend.Components.Base
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Phoenix.Base.Frontend.Utility;
    using Phoenix.Website.Frontend.Services;

    public class ProgressLine : ComponentBase, IDisposable
    {
        [Parameter]
        public DateTime EndTime { get; set; }

        [Parameter]
        public string ClassName { get; set; } = "";
            
        [Parameter]
        public string? TestId { get; set; }

        [Inject]
        protected TimerService TimerService { get; set; } = null!;

        /// <summary>
        /// Full length of the bar; a remaining time above this hides the component.
        /// </summary>
        private readonly TimeSpan duration = TimeSpan.FromSeconds(120);

        protected override void OnInitialized()
        {
            this.TimerService.OnTick += this.TimerService_OnTick;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string lineClass = StyleUtility.Join(new List<string> { "progress-line", this.ClassName, this.GetClass() });

            // Outside the 0 to 120 second window nothing is rendered at all.
            if (!this.IsVisible())
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", lineClass);
            builder.AddAttribute(2, "data-testid", this.TestId);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "line");
            builder.AddAttribute(5, "style", "width:" + this.GetWidth());
            builder.CloseElement();

            builder.CloseElement();
        }

        public void Dispose()
        {
            // Without this the service would keep calling StateHasChanged on a disposed component.
            this.TimerService.OnTick -= this.TimerService_OnTick;
        }

        private void TimerService_OnTick()
        {
            this.StateHasChanged();
        }

        private string GetClass()
        {
            if (this.EndTime - this.TimerService.Now <= TimeSpan.FromMinutes(1))
            {
                return "one-min";
            }
            else
            {
                return "two-min";
            }
        }

        private bool IsVisible()
        {
            TimeSpan remainingTime = this.EndTime - this.TimerService.Now;
            // Both ends are inclusive, e.g. exactly 120 seconds or exactly zero remaining still
            // renders.
            return TimeSpan.Zero <= remainingTime && remainingTime <= this.duration;
        }

        private string GetWidth()
        {
            if (this.TimerService.Now >= this.EndTime)
            {
                return "0%";
            }

            // E.g. 45 seconds left gives 45 / 120 × 100 = 37.5%; the invariant culture keeps the
            // decimal point a dot in the style value.
            return ((this.EndTime - this.TimerService.Now).TotalSeconds / this.duration.TotalSeconds * 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + "%";
        }
    }
}
