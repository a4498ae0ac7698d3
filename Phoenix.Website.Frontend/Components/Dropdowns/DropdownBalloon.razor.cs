/*
 * Renders a dropdown panel: an outer div, a header with a close button, an optional search box,
 * and then the parent's child content. No state is kept here. The close click and each search text
 * change go straight to the parent's callbacks, so the parent holds the search text and must pass
 * it back through SearchText for the box to show it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Forms;

namespace Phoenix.Website.Frontend.Components.Dropdowns;

public class DropdownBalloon : ComponentBase
{
	private const string ScopeAttribute = "b-mtao2rgrrz";

	[Parameter]
	public bool AutoFocus { get; set; }

	[Parameter]
	public string? SearchText { get; set; }

	[Parameter]
	public string? ClassName { get; set; }

	[Parameter]
	public string? Placeholder { get; set; }

	[Parameter]
	public string? SearchInputTestId { get; set; }

	[Parameter]
	public bool HasSearch { get; set; }

	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	[Parameter]
	public EventCallback<string> OnChange { get; set; }

	[Parameter]
	public EventCallback OnClick { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		// If ClassName is null, this still yields "dropdown-balloon " with a trailing space, so
		// the base class is always there.
		builder.AddAttribute(1, "class", "dropdown-balloon " + ClassName);
		builder.AddAttribute(2, "data-testid", SearchInputTestId);
		builder.AddAttribute(3, ScopeAttribute);
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "header");
		builder.AddAttribute(6, ScopeAttribute);
		builder.OpenComponent<Button>(7);
		builder.AddAttribute(8, "ClassName", "close");
		builder.AddAttribute(9, "OnClick", OnClick);
		builder.AddAttribute(10, "Image", "/Assets/Icons/delete.svg");
		builder.CloseComponent();
		builder.CloseElement();
		// When HasSearch is false, sequences 11 to 17 are skipped as a block. The fixed numbers
		// let the renderer's diff tell that the search box appeared or vanished.
		if (HasSearch)
		{
			builder.OpenComponent<SearchInput>(11);
			builder.AddAttribute(12, "AutoFocus", AutoFocus);
			builder.AddAttribute(13, "ClassName", "search-dropdown");
			builder.AddAttribute(14, "Placeholder", Placeholder);
			builder.AddAttribute(15, "Value", SearchText);
			builder.AddAttribute(16, "ValueChanged", OnChange);
			builder.AddAttribute(17, "SearchInputTestId", "search-input");
			builder.CloseComponent();
		}
		builder.AddContent(18, ChildContent);
		builder.CloseElement();
	}
}
