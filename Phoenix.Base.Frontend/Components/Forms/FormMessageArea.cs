/*
 * Renders the form's messages as paragraphs, one for each message, with a class picked from the
 * message type. Success adds "success", Error adds "error", and any other type gets only the base
 * "message" class. Assigning Messages replaces the whole list and re-renders at once; an empty
 * list renders nothing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Phoenix.Base.Frontend.Components.Forms;

public class FormMessageArea : ComponentBase
{
	[CascadingParameter]
	public required IForm Form { get; set; }

	private List<FormMessage> messages = new List<FormMessage>();
	internal List<FormMessage> Messages
	{
		get => messages;
		set
		{
			// Replacing the list, rather than changing it in place, is what triggers the
			// re-render, so changes made in place show only on the next render.
			messages = value;
			StateHasChanged();
		}
	}

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		foreach (var message in Messages)
		{
			if (message.Type == FormMessageType.Success)
			{
				__builder.OpenElement(0, "p");
				__builder.AddAttribute(1, "class", "message success");
				__builder.AddContent(2, message.Content);
				__builder.CloseElement();
			}
			else if (message.Type == FormMessageType.Error)
			{
				__builder.OpenElement(3, "p");
				__builder.AddAttribute(4, "class", "message error");
				__builder.AddContent(5, message.Content);
				__builder.CloseElement();
			}
			else
			{
				__builder.OpenElement(6, "p");
				__builder.AddAttribute(7, "class", "message");
				__builder.AddContent(8, message.Content);
				__builder.CloseElement();
			}
		}
	}
}
