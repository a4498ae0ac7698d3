/*
 * Shows a countdown to EndTime that updates on every tick of a shared TimerService. It subscribes
 * in OnInitialized, recomputes the remaining time and re-renders on each tick, and unsubscribes in
 * Dispose. Once the remaining time is zero or negative, it renders nothing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Services;

namespace Phoenix.Website.Frontend.Components.Base;

public class Timer : ComponentBase, IDisposable
{
	[Parameter]
	public DateTime EndTime { get; set; }
	[Parameter]
	public string? TestId { get; set; }

	[Inject]
	private TimerService TimerService { get; set; } = null!;
	
	/// <summary>
	/// Starts at MaxValue, but OnInitialized sets it from EndTime before the first render.
	/// </summary>
	private TimeSpan RemainingTime { get; set; } = TimeSpan.MaxValue;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if(RemainingTime <= TimeSpan.Zero)
		{
			return;
		}

		var text = TimeUtility.VisualiseRemainingTime(TimerService.Now, EndTime);

		string timerClass;
		// The thresholds pick the CSS class: 50 hours gives timer-days, 3 hours timer-hours, 5
		// minutes timer-minutes, 90 seconds timer-minutes-2, and 60 seconds or less timer-seconds.
		if(RemainingTime.TotalHours >= 48)
		{
			timerClass = "timer-days";
		}
		else if(RemainingTime.TotalHours >= 1)
		{
			timerClass = "timer-hours";
		}
		else if(RemainingTime.TotalMinutes > 2)
		{
			timerClass = "timer-minutes";
		}
		else if(RemainingTime.TotalMinutes > 1)
		{
			timerClass = "timer-minutes-2";
		}
		else
		{
			timerClass = "timer-seconds";
		}

		builder.OpenElement(0, "span");
		builder.AddAttribute(1, "class", "time-wrapper " + timerClass);
		builder.AddAttribute(2, "data-testid", TestId);
		builder.AddContent(3, text);
		builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		TimerService.OnTick += UpdateListingTime;
		RemainingTime = EndTime - TimerService.Now;
	}

	private void UpdateListingTime()
	{
		RemainingTime = EndTime - TimerService.Now;
		StateHasChanged();

		if(RemainingTime == TimeSpan.Zero)
		{
			return;
		}
		
		// Once EndTime has passed, the remaining time is pinned at zero.
		if(EndTime <= TimerService.Now)
		{
			RemainingTime = TimeSpan.Zero;
		}
	}
	
	public void Dispose()
	{
		TimerService.OnTick -= UpdateListingTime;
	}

}
