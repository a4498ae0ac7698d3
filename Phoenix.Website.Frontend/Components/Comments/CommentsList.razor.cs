/*
 * Comments list component whose only parameter is an optional child content fragment.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Phoenix.Website.Frontend.Components.Comments;

public partial class CommentsList : ComponentBase
{
	[Parameter]
	public RenderFragment? ChildContent { get; set; }
}
