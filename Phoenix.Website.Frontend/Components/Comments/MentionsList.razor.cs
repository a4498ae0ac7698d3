/*
 * Takes a list of mention suggestions from the parent and reports the chosen one through
 * OnSelectedUsername. SelectedIndex is a position in Suggestions that the parent passes in.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Components.Comments;

public partial class MentionsList : ComponentBase
{
	[Parameter]
	public List<UserMentionSuggestionDto> Suggestions { get; set; } = new();
	
	[Parameter]
	public EventCallback<UserMentionSuggestionDto> OnSelectedUsername { get; set; }
	
	[Parameter]
	public int SelectedIndex { get; set; }

	protected override void OnParametersSet()
	{
		// An empty list has no valid position, so the index is reset to 0. A non-empty list keeps
		// the index as the parent passed it.
		if (Suggestions.Count == 0)
			SelectedIndex = 0;
	}
}
