/*
 * Backs one comment in a listing's comment thread. It takes the comment, its listing and the
 * viewer's role flags from the parent, and keeps a local open or closed state for the comment's
 * replies. A change to the comment forces the replies open before the parent's OnChange is raised.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Comment;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Components.Comments;

public partial class CommentBox : ComponentBase
{
	[Parameter] public CommentDto Comment { get; set; } = null!;
	[Parameter] public ListingDto Listing { get; set; } = null!;
	[Parameter] public bool IsOpen { get; set; }
	[Parameter] public RenderFragment ChildContent { get; set; } = null!;
	[Parameter] public string Price { get; set; } = null!;
	[Parameter] public bool IsMention { get; set; }
	[Parameter] public EventCallback HideMentionDropdown { get; set; }
	[Parameter] public bool IsBid { get; set; }
	[Parameter] public bool IsReply { get; set; }
	[Parameter] public bool IsSeller { get; set; }
	[Parameter] public bool IsAuthor { get; set; }
	[Parameter] public EventCallback OnChange { get; set; }
	[Parameter] public EventCallback<CommentDto> OnFlag { get; set; }
	[Parameter] public EventCallback<CommentDto> OnDelete { get; set; }
	[Parameter] public int ReplyCount { get; set; }
	[Parameter] public bool HasCommentBan { get; set; }

	private async Task HandleCommentChangeAsync()
	{
		IsOpen = true;

		await OnChange.InvokeAsync();
	}

	private void OpenReplies()
	{
		// Flips the state on each call, so open becomes closed and closed becomes open, and raises
		// no callback to the parent.
		IsOpen = !IsOpen;
	}
}
