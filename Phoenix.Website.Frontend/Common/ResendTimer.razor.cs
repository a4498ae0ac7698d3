/*
 * Shows a "try again in" countdown until another email may be sent. On each TimerService tick it
 * reads EmailService.TimeUntilNextResend and re-renders. Once the remaining time reaches zero, it
 * invokes OnTimerFinished and detaches from the ticks. Nothing is rendered while the remaining
 * time is zero or less, which includes before the first tick.
 */
using Phoenix.Website.Frontend.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Common;

public class ResendTimer : ComponentBase, IDisposable
{
	[Inject]
	protected TimerService TimerService { get; set; } = null!;

	[Inject]
	EmailService EmailService { get; set; } = null!;

	[Parameter]
	public EventCallback OnTimerFinished { get; set; }
	TimeSpan RemainingTime { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if(RemainingTime <= TimeSpan.Zero) return;

		builder.OpenElement(0, "div");
		builder.OpenElement(1, "span");
		builder.AddContent(2, GetRemainingText());
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Only the largest non-zero unit is shown: 1 h 20 min reads "1 hour", 2 min 30 s reads "2
	/// minutes", 1 s reads "1 second". Whole days are ignored, so 1 day 2 h reads "2 hours".
	/// </summary>
	string GetRemainingText()
	{
		if(RemainingTime.Hours > 0) return FormatRemaining(RemainingTime.Hours, "hour");
		if(RemainingTime.Minutes > 0) return FormatRemaining(RemainingTime.Minutes, "minute");
		return FormatRemaining(RemainingTime.Seconds, "second");
	}

	static string FormatRemaining(int amount, string unit) =>
		$"You can try again in {amount} {unit}{(amount == 1 ? "" : "s")}...";

	protected override void OnInitialized()
	{
		TimerService.OnTick += HandleTime;
	}

	public void Dispose()
	{
		TimerService.OnTick -= HandleTime;
	}

	void HandleTime()
	{
		RemainingTime = EmailService.TimeUntilNextResend;

		if(RemainingTime <= TimeSpan.Zero)
		{
			OnTimerFinished.InvokeAsync();
			Dispose();
		}

		StateHasChanged();
	}
}
