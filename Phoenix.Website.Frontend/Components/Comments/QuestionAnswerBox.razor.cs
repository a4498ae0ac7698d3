/*
 * Question-and-answer box component whose only parameter is its child content.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Comments;

public partial class QuestionAnswerBox : ComponentBase
{
	[Parameter]
	public RenderFragment? ChildContent { get; set; }
}
