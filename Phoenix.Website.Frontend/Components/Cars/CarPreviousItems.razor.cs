/*
 * Renders a finished-sale summary as two CarBadge children inside one div: an end-date badge and a
 * sale-price badge. EnableTime only decides how the end date reaches the first badge, either as a
 * DateTime through Time or as preformatted text through Text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Cars;

public class CarPreviousItems : ComponentBase
{
	[Parameter]
	public DateTime Date { get; set; }
	
	[Parameter]
	public string? Price { get; set; }

	[Parameter]
	public bool EnableTime { get; set; } = true;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "items-list");
		builder.AddAttribute(2, "b-1hu419zue6");

		// The two branches open their badges at different sequence numbers, so flipping EnableTime
		// makes the renderer drop one badge and create the other instead of updating it.
		if (EnableTime)
		{
			builder.OpenComponent<CarBadge>(3);
			builder.AddComponentParameter(4, "ClassName", "black");
			builder.AddComponentParameter(5, "HiddenImage", true);
			builder.AddComponentParameter(6, "Currency", "Ended on:");
			builder.AddComponentParameter(7, "Time", (DateTime?)Date);
			builder.CloseComponent();
		}
		else
		{
			builder.OpenComponent<CarBadge>(8);
			builder.AddComponentParameter(9, "ClassName", "black");
			builder.AddComponentParameter(10, "HiddenImage", true);
			builder.AddComponentParameter(11, "Currency", "Ended on:");
			// The time of day is dropped and day and month are not zero-padded, so day 5 of month
			// 3 gives "5/3/" followed by the year.
			builder.AddComponentParameter(12, "Text", $"{Date.Day}/{Date.Month}/{Date.Year}");
			builder.CloseComponent();
		}

		builder.OpenComponent<CarBadge>(13);
		builder.AddComponentParameter(14, "ClassName", "green");
		builder.AddComponentParameter(15, "Icon", "/Assets/Icons/coins.svg");
		builder.AddComponentParameter(16, "Currency", "Sold for: $");
		// The dollar sign is part of the Currency label, so Price carries only the amount text.
		builder.AddComponentParameter(17, "Text", Price);
		builder.CloseComponent();

		builder.CloseElement();
	}
}
