/*
 * A checkbox toggle for the desktop menu, kept in step with MenuService in both directions.
 * Ticking the box writes IsDesktopVisible. The service's change event copies the flag back into
 * IsChecked and re-renders, so the box also follows changes made elsewhere.
 */
using Phoenix.Website.Frontend.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Common;

public class DesktopMenuButton : ComponentBase
{
	[Parameter]
	public string? TestId { get; set; }

	[Inject]
	protected MenuService MenuService { get; set; } = null!;

	bool IsChecked { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "mobile-nav-button");
		builder.AddAttribute(2, "data-testid", TestId);

		builder.OpenElement(3, "input");
		builder.AddAttribute(4, "type", "checkbox");
		builder.AddAttribute(5, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleInput));
		builder.AddAttribute(6, "checked", IsChecked);
		builder.AddAttribute(7, "data-testid", "mobile-nav-option");
		builder.CloseElement();

		builder.AddMarkupContent(8,
			"<span class=\"line-one\"></span>" +
			"<span class=\"line-two\"></span>" +
			"<span class=\"line-three\"></span>");

		builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		MenuService.OnIsDesktopVisibleChange += HandleIsVisibleChange;
	}

	void HandleInput(ChangeEventArgs args)
	{
		// Any value that is not a bool counts as unchecked, which hides the menu.
		MenuService.IsDesktopVisible = args.Value as bool? ?? false;
	}

	void HandleIsVisibleChange()
	{
		IsChecked = MenuService.IsDesktopVisible;
		StateHasChanged();
	}
}
