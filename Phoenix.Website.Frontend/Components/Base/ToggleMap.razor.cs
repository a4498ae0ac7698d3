/*
 * Renders a two-option switch, Map and List by default, built from two radio inputs that share one
 * name so only one can be checked, with On checked at first. Labels tied to the inputs' ids make
 * each option clickable, and a separate switch block repeats both options with sized icons. The
 * component holds no selection state and raises no event; the chosen option lives only in the
 * radio inputs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Base;

public class ToggleMap : ComponentBase
{
	[Parameter]
	public string OnText { get; set; } = "Map";
	[Parameter]
	public string OnImage { get; set; } = "/Assets/Icons/map-b.svg";
	
	[Parameter]
	public string OffText { get; set; } = "List";
	[Parameter]
	public string OffImage { get; set; } = "/Assets/Icons/list-right.svg";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "toggle-container");

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "switches-container");
		// The radios are raw markup with fixed ids switchOn and switchOff. The labels below point
		// to these ids through their for attributes, so the ids and the for values must change
		// together.
		builder.AddMarkupContent(4, "<input type=\"radio\" id=\"switchOn\" name=\"switch\" value=\"On\" checked=\"checked\">\n\t\t<input type=\"radio\" id=\"switchOff\" name=\"switch\" value=\"Off\">\n\t\t");

		builder.OpenElement(5, "label");
		builder.AddAttribute(6, "class", "radio-item");
		builder.AddAttribute(7, "for", "switchOn");
		builder.OpenComponent<Image>(8);
		builder.AddComponentParameter(9, "Src", OnImage);
		builder.CloseComponent();
		builder.AddContent(10, " ");
		builder.AddContent(11, OnText);
		builder.CloseElement();

		builder.AddMarkupContent(12, "\n\t\t");

		builder.OpenElement(13, "label");
		builder.AddAttribute(14, "class", "radio-item");
		builder.AddAttribute(15, "for", "switchOff");
		builder.OpenComponent<Image>(16);
		builder.AddComponentParameter(17, "Src", OffImage);
		builder.CloseComponent();
		builder.AddContent(18, " ");
		builder.AddContent(19, OffText);
		builder.CloseElement();

		builder.AddMarkupContent(20, "\n\t\t");

		// This block repeats the On and Off text and images, with 20 by 20 icons and alt text; its
		// items are divs and are not linked to the radios by id.
		builder.OpenElement(21, "div");
		builder.AddAttribute(22, "class", "switch-wrapper");
		builder.OpenElement(23, "div");
		builder.AddAttribute(24, "class", "switch");

		builder.OpenElement(25, "div");
		builder.AddAttribute(26, "class", "radio-item");
		builder.OpenComponent<Image>(27);
		builder.AddComponentParameter(28, "Src", OnImage);
		builder.AddComponentParameter(29, "Alt", "Toggle on icon");
		builder.AddComponentParameter(30, "Width", "20");
		builder.AddComponentParameter(31, "Height", "20");
		builder.CloseComponent();
		builder.AddContent(32, " ");
		builder.AddContent(33, OnText);
		builder.CloseElement();

		builder.AddMarkupContent(34, "\n\t\t\t\t");

		builder.OpenElement(35, "div");
		builder.AddAttribute(36, "class", "radio-item");
		builder.OpenComponent<Image>(37);
		builder.AddComponentParameter(38, "Src", OffImage);
		builder.AddComponentParameter(39, "Alt", "Toggle off icon");
		builder.AddComponentParameter(40, "Width", "20");
		builder.AddComponentParameter(41, "Height", "20");
		builder.CloseComponent();
		builder.AddContent(42, OffText);
		builder.CloseElement();

		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}
}
