/*
 * Collects the TabPage children that register through AddPage and draws a header button for each
 * one. It passes itself down as a fixed cascading value so the pages can reach it. The first page
 * to register becomes ActivePage, and a header click makes its page active. The headers are built
 * from the pages collected so far, and ChildContent is rendered after them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Website.Frontend.Components.Tabs
{
	/// <summary>
	/// Shows a header for each <see cref="TabPage"/> inside it and the content of the active one (the first at start).
	/// </summary>
	public class TabControl : ComponentBase
	{
		private readonly List<TabPage> pages = new();

		[Parameter] public string? ClassName { get; set; }
		[Parameter] public string? TestId { get; set; }
		[Parameter] public RenderFragment? ChildContent { get; set; }

		public TabPage? ActivePage { get; private set; }

		public void AddPage(TabPage page)
		{
			pages.Add(page);
			ActivePage ??= page;
			// The pages register while ChildContent renders, after the header row is already
			// built, so the first render shows no headers; this extra render adds them.
			StateHasChanged();
		}

		private void Activate(TabPage page)
		{
			// No StateHasChanged is needed here: the click callback is created with this component
			// as its receiver, so the component re-renders after the handler runs.
			ActivePage = page;
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", $"tab-control {ClassName}");
			builder.AddAttribute(2, "data-testid", TestId);

			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "tab-headers");
			foreach (var page in pages)
			{
				builder.OpenElement(5, "button");
				// Keyed by page, so each header button keeps its identity when pages are added.
				builder.SetKey(page);
				builder.AddAttribute(6, "type", "button");
				builder.AddAttribute(7, "class", $"tab-header {page.TabClassName}{(page == ActivePage ? " active" : "")}");
				builder.AddAttribute(8, "onclick", EventCallback.Factory.Create(this, () => Activate(page)));
				if (!string.IsNullOrEmpty(page.Image))
				{
					builder.OpenElement(9, "img");
					builder.AddAttribute(10, "src", page.Image);
					builder.AddAttribute(11, "alt", "");
					builder.CloseElement();
				}
				builder.OpenElement(12, "span");
				builder.AddAttribute(13, "class", "tab-text");
				builder.AddContent(14, page.Text);
				builder.CloseElement();
				if (!string.IsNullOrEmpty(page.SubText))
				{
					builder.OpenElement(15, "span");
					builder.AddAttribute(16, "class", "tab-subtext");
					builder.AddContent(17, page.SubText);
					builder.CloseElement();
				}
				if (!string.IsNullOrEmpty(page.Symbol))
				{
					builder.OpenElement(18, "span");
					builder.AddAttribute(19, "class", "tab-symbol");
					builder.AddContent(20, page.Symbol);
					builder.CloseElement();
				}
				builder.CloseElement();
			}
			builder.CloseElement();

			builder.OpenComponent<CascadingValue<TabControl>>(21);
			builder.AddComponentParameter(22, "Value", this);
			// IsFixed is set because the cascaded reference is always this same instance, so the
			// pages need no change tracking.
			builder.AddComponentParameter(23, "IsFixed", true);
			builder.AddComponentParameter(24, "ChildContent", ChildContent);
			builder.CloseComponent();

			builder.CloseElement();
		}
	}
}
