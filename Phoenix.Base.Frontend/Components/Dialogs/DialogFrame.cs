/*
 * Declarative description of a dialog's size, classes, test id and header/body/footer fragments.
 * It renders a DialogContent whose child content is For.Render(this), so the owning BaseDialog's
 * modal markup is registered with DialogService rather than rendered in place.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Phoenix.Base.Frontend.Services;

namespace Phoenix.Base.Frontend.Components.Dialogs;

public class DialogFrame : ComponentBase
{
	[Parameter]
	public required BaseDialog For { get; set; }

    [Parameter]
    public DialogSize Size { get; set; }

	[Parameter]
	public string TestId { get; set; }

	[Parameter]
	public string ClassName { get; set; } = "";

    [Parameter]
    public RenderFragment? Header { get; set; }

	[Parameter]
	public RenderFragment? Body { get; set; }

    [Parameter]
    public RenderFragment? Footer { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<DialogContent>(0);
		__builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
		{
			__builder2.AddContent(2, For.Render(this));
		}));

		__builder.CloseComponent();
	}
}
