/*
 * Renders a static loading skeleton for a car auction's bid panel, a tree of empty placeholder
 * blocks that CSS classes shape into grey bars, dots and boxes. The component has no parameters,
 * fields or lifecycle logic. Its only work is to emit one constant HTML string as a single markup
 * frame, so every render produces identical output.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class BidPanelPlaceholder : ComponentBase
{
	/// <summary>
	/// Holds the complete skeleton as one string. It has nine top-level sections under the outer
	/// wrapper: a leading line, a price and time block, two time rows, bid buttons, three
	/// bid-history groups (the second and third marked "secound" and "third") and a view-all row.
	/// The tabs and newlines in the string are part of the markup and produce whitespace between
	/// elements. Every div carries the same extra attribute token, so any div added here needs that
	/// token too if it should pick up the same styling.
	/// </summary>
	private const string Markup =
		"<div class=\"bid-panel-placeholder\" b-t0cgwnx4sf><div class=\"line-placeholder custom\" b-t0cgwnx4sf></div>\n\n" +
		"\t<div class=\"bid-placeholder-wrapper\" b-t0cgwnx4sf><div class=\"price-placeholder\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div></div>\n" +
		"\t\t<div class=\"time-placeholder\" b-t0cgwnx4sf><div class=\"dot-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder\" b-t0cgwnx4sf></div></div></div>\n\n" +
		"\t<div class=\"time-placeholder-wrapper\" b-t0cgwnx4sf><div class=\"time-placeholder p-0\" b-t0cgwnx4sf><div class=\"dot-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder\" b-t0cgwnx4sf></div></div>\n" +
		"\t\t<div class=\"time-placeholder p-0\" b-t0cgwnx4sf><div class=\"dot-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder custom\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder\" b-t0cgwnx4sf></div></div></div>\n\n" +
		"\t<div class=\"bid-button-placeholder-wrapper\" b-t0cgwnx4sf><div class=\"box-placeholder\" b-t0cgwnx4sf><div class=\"dot-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder\" b-t0cgwnx4sf></div></div>\n" +
		"\t\t<div class=\"box-placeholder\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder\" b-t0cgwnx4sf></div></div></div>\n\n" +
		"\t<div class=\"time-placeholder-wrapper three\" b-t0cgwnx4sf><div class=\"time-placeholder\" b-t0cgwnx4sf><div class=\"dot-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder custom\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder\" b-t0cgwnx4sf></div></div></div>\n\n" +
		"\t<div class=\"bid-history-placeholder-wrapper\" b-t0cgwnx4sf><div class=\"box-placeholder pb-2\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div></div>\n" +
		"\t\t<div class=\"box-placeholder\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder custom\" b-t0cgwnx4sf></div></div>\n" +
		"\t\t<div class=\"box-placeholder\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder custom\" b-t0cgwnx4sf></div></div></div>\n\n" +
		"\t<div class=\"bid-history-placeholder-wrapper secound\" b-t0cgwnx4sf><div class=\"box-placeholder pb-2\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div></div>\n" +
		"\t\t<div class=\"box-placeholder custom\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder custom\" b-t0cgwnx4sf></div></div>\n" +
		"\t\t<div class=\"box-placeholder\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder custom\" b-t0cgwnx4sf></div></div></div>\n\n" +
		"\t<div class=\"bid-history-placeholder-wrapper third\" b-t0cgwnx4sf><div class=\"box-placeholder pb-2\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div></div>\n" +
		"\t\t<div class=\"box-placeholder custom\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder custom\" b-t0cgwnx4sf></div></div>\n" +
		"\t\t<div class=\"box-placeholder\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder custom\" b-t0cgwnx4sf></div>\n" +
		"\t\t\t<div class=\"line-placeholder custom\" b-t0cgwnx4sf></div></div></div>\n\n" +
		"\t<div class=\"view-all-placeholder-wrapper\" b-t0cgwnx4sf><div class=\"dot-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t<div class=\"dot-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t<div class=\"dot-placeholder\" b-t0cgwnx4sf></div>\n" +
		"\t\t<div class=\"button-placeholder\" b-t0cgwnx4sf><div class=\"line-placeholder\" b-t0cgwnx4sf></div></div></div></div>";

	/// <summary>
	/// Bypasses any per-element building and emits the whole skeleton in one step, so the render
	/// tree holds a single frame.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// AddMarkupContent inserts the string as raw HTML rather than escaped text, so the tags
		// become real elements. Markup must therefore remain well-formed, with every div closed,
		// or the surrounding page structure breaks. Sequence number 0 is fixed because this is the
		// only frame, which lets the renderer match it across renders.
		builder.AddMarkupContent(0, Markup);
	}
}
