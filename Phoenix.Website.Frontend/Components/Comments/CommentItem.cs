/*
 * Renders one comment of a listing's thread as a hand-built Blazor component: author header,
 * rich-text body, and below it either a reply editor or a row of action buttons. On initialization
 * it subscribes to timer ticks, window resizes and user changes, so the relative time,
 * width-dependent labels and sign dialog stay current, and Dispose removes those handlers. Votes
 * and new replies go through CommentService, with vote results copied back onto Comment. Flag and
 * delete are passed to the parent through callbacks. Actions that need an account open the
 * SignDialog, whose reference is captured at the end of each render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Shared.Services;
using Phoenix.Common.Results;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Utility;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Comment;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Enums;
using Phoenix.Website.Shared.Services;

namespace Phoenix.Website.Frontend.Components.Comments;

/// <summary>
/// Implements IDisposable so the three service event subscriptions made in OnInitialized are
/// removed when the component goes away.
/// </summary>
public class CommentItem : ComponentBase, IDisposable
{

	#region parmeter

	[Parameter]
	public EventCallback<CommentDto> OnDelete { get; set; }
	[Parameter]
	public EventCallback<CommentDto> OnFlag { get; set; }
	[Parameter]
	public CommentDto Comment { get; set; } = null!;

	[Parameter]
	public ListingDto Listing { get; set; } = null!;

	[Parameter]
	public string AuthorName { get; set; } = null!;
	[Parameter]
	public string Symbol { get; set; } = "$";
	[Parameter]
	public string Price { get; set; } = "";
	/// <summary>
	/// Used only when IsReply is true; new replies then attach to this comment's id instead of the
	/// displayed one.
	/// </summary>
	[Parameter]
	public CommentDto MainComment { get; set; } = new CommentDto();
	[Parameter]
	public EventCallback IsMentionDropdown { get; set; }
	[Parameter]
	public bool IsMention { get; set; }
	[Parameter]
	public int LikeCount { get; set; }
	[Parameter]
	public int DislikeCount { get; set; }
	[Parameter]
	public EventCallback HideMentionDropdown { get; set; }
	[Parameter]
	public string OpenClass { get; set; } = null!;
	[Parameter]
	public bool IsBid { get; set; }
	[Parameter]
	public bool IsAuthor { get; set; }
	[Parameter]
	public bool IsReply { get; set; }
	[Parameter]
	public bool IsSeller { get; set; }
	[Parameter]
	public bool NoAnswer { get; set; }
	/// <summary>
	/// Chooses between the reply editor and the action row. Besides the parent, it is also set by
	/// HandleReplyButtonClickedAsync, StopReplying and AddCommentAsync.
	/// </summary>
	[Parameter]
	public bool IsReplying { get; set; }
	[Parameter]
	public bool IsFlagged { get; set; } = false;
	[Parameter]
	public EventCallback OnClick { get; set; }
	[Parameter]
	public EventCallback OnChange { get; set; }
	[Parameter]
	public int ReplyCount { get; set; }
	/// <summary>
	/// When true, the Reply, Like, Flag and Delete buttons are all left out of the render.
	/// </summary>
	[Parameter]
	public bool HasCommentBan { get; set; } = false;
	#endregion

	#region inject
	[Inject]
	protected UserService UserService { get; set; } = null!;
	[Inject]
	protected AlertService AlertService { get; set; } = null!;
	[Inject]
	protected TimerService TimerService { get; set; } = null!;
	[Inject]
	protected ICommentService CommentService { get; set; } = null!;

	[Inject]
	private MentionService MentionService { get; set; } = null!;

	[Inject]
	protected IDOMWindowService DOMWindowService { get; set; } = null!;

	[Inject]
	private NavigationManager NavigationManager { get; set; } = null!;
	[Inject]
	protected MetaPixelService MetaPixelService { get; set; } = null!;
	[Inject]
	private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = null!;

	#endregion

	#region Variabled
	/// <summary>
	/// Added as a valueless attribute on every element this component opens, so scoped CSS
	/// selectors carrying the same attribute match them.
	/// </summary>
	private const string CssScope = "b-2mwhqdp0z5";

	/// <summary>
	/// Filled by the reference capture in BuildRenderTree, so it is set only after the first
	/// render.
	/// </summary>
	private SignDialog _signDialog = null!;

	/// <summary>
	/// Null until the first timer tick computes it; passed as the Text of the time label.
	/// </summary>
	private string Time { get; set; } = null!;

	private bool IsBusy { get; set; }

	private bool IsLike { get; set; }

	private bool IsDislike { get; set; }

	private List<UserMentionSuggestionDto> userMentionSuggestions = new List<UserMentionSuggestionDto>();

	/// <summary>
	/// Handed to CommentInput as SuggestionLimit for the mention suggestions.
	/// </summary>
	private int suggestionLimit = 10;

	/// <summary>
	/// Current editor content; HandleChange replaces it on each edit and AddCommentAsync resets it
	/// after posting.
	/// </summary>
	private RichText Reply { get; set; } = new();
	#endregion

	#region razor

	/// <summary>
	/// Subscriptions made here must be matched one for one in Dispose.
	/// </summary>
	protected override void OnInitialized()
	{
		TimerService.OnTick += TimerService_OnTick;
		DOMWindowService.OnResize += DOMWindowService_OnResize;
		UserService.OnUserChanged += HandleUserChanged;
		IsDislike = Comment.IsUserDisliked;
		IsLike = Comment.IsUserLiked;
	}

	/// <summary>
	/// If the user changes while the sign dialog is open and the new user is a seller, the dialog
	/// is hidden, since sellers may reply without the bidder registration steps.
	/// </summary>
	private void HandleUserChanged()
	{
		if (_signDialog.IsVisible)
		{
			if (UserService.User?.IsSeller ?? false)
			{
				_signDialog.IsVisible = false;
			}
		}
	}

	protected override void OnParametersSet()
	{
	}

	/// <summary>
	/// Removes the same three handlers; without this the services keep calling handlers on a
	/// discarded component.
	/// </summary>
	public void Dispose()
	{
		TimerService.OnTick -= TimerService_OnTick;
		DOMWindowService.OnResize -= DOMWindowService_OnResize;
		UserService.OnUserChanged -= HandleUserChanged;
	}

	/// <summary>
	/// Starts empty, and both of its verification flags then read false, so the star icon stays
	/// hidden until real data is loaded.
	/// </summary>
	private PublicUserDto commentUser = new PublicUserDto();

	/// <summary>
	/// On a null lookup it logs and keeps the previous commentUser; otherwise it replaces
	/// commentUser and re-renders to show the star if earned.
	/// </summary>
	private async Task LoadCommentUserInfoAsync(long userId)
	{
		if (await UserService.FindUserAsync(userId) is not { } publicUserDto)
		{
			Console.WriteLine($"Could not load user info");
			return;
		}
		commentUser = publicUserDto;
		StateHasChanged();

	}
	/// <summary>
	/// Formats the time elapsed since CreatedAt, converted to UTC, and re-renders only when the
	/// formatted text differs, so ticks that leave the label unchanged cost no render.
	/// </summary>
	private void TimerService_OnTick()
	{
		var timeString = (TimerService.Now - Comment.CreatedAt.ToUniversalTime()).ToHumanFormat();
		if (timeString != Time)
		{
			Time = timeString;
			StateHasChanged();
		}
	}

	/// <summary>
	/// Re-render is needed because button labels switch on the 767.98 width threshold read in
	/// BuildRenderTree.
	/// </summary>
	private void DOMWindowService_OnResize()
	{
		StateHasChanged();
	}
	/// <summary>
	/// Guests and users without a verified email get the sign dialog; everyone else triggers the
	/// parent's OnClick.
	/// </summary>
	private async Task HandleReplyCountClickAsync()
	{
		if (UserService.User == null || !UserService.User.IsEmailAddressVerified)
		{
			await _signDialog.ShowAsync();
			return;
		}
		await OnClick.InvokeAsync();
	}
	private void HandleChange(RichText value)
	{
		Reply = new(value!.Spans);
		return;
	}
	/// <summary>
	/// Own comments and closed auctions are ignored before the sign-in check. The request carries
	/// the current liked and disliked flags plus Thumb.Up. Only the two flags are copied back from
	/// the result, and CachedThumbsUpCount is not changed here.
	/// </summary>
	private async Task HandleLikeAsync()
	{
		if (Comment.AuthorUserProfileId == UserService.User?.Id || Listing.Public.Auction.Status == ListingAuctionStatus.Closed)
		{
			return;
		}
		if (UserService.User == null || !UserService.User.IsEmailAddressVerified)
		{
			await _signDialog.ShowAsync();
			return;
		}
		var commentVoteDto = new CreateCommentVoteDto
		{
			CommentId = Comment.CommentId,
			IsUserLiked = Comment.IsUserLiked,
			IsUserDisliked = Comment.IsUserDisliked,
			Value = Thumb.Up
		};
		if (UserService.User == null)
		{
			AlertService.Add(AlertType.Error, "Must be logged in to vote");
		}

		// An exception and a returned value are checked independently, so an alert does not stop
		// the flags from being updated.
		var result = await CommentService.UpdateLikesAndDislikes(commentVoteDto);
		if (result.Exception != null)
		{
			AlertService.Add(AlertType.Error, "There was an error voting for this comment");
		}
		if (result.Value != null)
		{
			Comment.IsUserLiked = result.Value.IsUserLiked;
			Comment.IsUserDisliked = result.Value.IsUserDisliked;
		}
	}

	/// <summary>
	/// Same flow as HandleLikeAsync with Thumb.Down, but without the own-comment and closed-auction
	/// guards.
	/// </summary>
	public async Task HandleDislikeAsync()
	{
		if (UserService.User == null || !UserService.User.IsEmailAddressVerified)
		{
			await _signDialog.ShowAsync();
			return;
		}

		var commentVoteDto = new CreateCommentVoteDto
		{
			CommentId = Comment.CommentId,
			IsUserLiked = Comment.IsUserLiked,
			IsUserDisliked = Comment.IsUserDisliked,
			Value = Thumb.Down
		};
		if (UserService.User == null)
		{
			AlertService.Add(AlertType.Error, "Must be logged in to vote");
		}

		var result = await CommentService.UpdateLikesAndDislikes(commentVoteDto);
		if (result.Exception != null)
		{
			AlertService.Add(AlertType.Error, "There was an error voting for this comment");
		}
		if (result.Value != null)
		{
			Comment.IsUserLiked = result.Value.IsUserLiked;
			Comment.IsUserDisliked = result.Value.IsUserDisliked;
		}
	}

	public void ShowMentionDropdown()
	{
		IsMention = true;
	}

	private async Task AddCommentAsync()
	{
		if (Reply == RichText.Empty || Reply.Spans.All(x => x.Type == RichTextSpanType.UserMention) ||
		Reply.Spans.Where(y => y.Type == RichTextSpanType.PlainText).All(x => string.IsNullOrWhiteSpace(x.Text)))
		{
			return;
		}

		IsBusy = true;

		// Each mention span must carry a numeric profile id in AssociatedData. A missing or
		// non-numeric value makes long.Parse throw before anything is posted. Usernames are sent
		// without the leading "@".
		var dto = new CreateCommentDto
		{
			ListingId = Listing.Id,
			ReplyToCommentId = IsReply ? MainComment.CommentId : Comment.CommentId,
			Text = Reply,
			MentionUserProfileIds = Reply.Spans.Where(s => s.Type == RichTextSpanType.UserMention).Select(s => new UserMentionSuggestionDto
			{
				Username = s.Text.TrimStart('@'),
				UserProfileId = long.Parse(s.AssociatedData!)
			}).ToList()
		};

		// A failure shows an alert; a success sends the "Comment" and "comment" tracking events.
		var result = await CommentService.AddAsync(dto);

		if (result.Exception != null)
		{
			AlertService.Add(AlertType.Error, "Failed to add comment");
		}
		else
		{
			MetaPixelService.TrackCustom("Comment");
			GoogleAnalyticsService.Track("comment");
		}
		// The editor closes and clears whether or not the post succeeded, so text from a failed
		// reply is not kept.
		IsReplying = false;
		Reply = new RichText();
		StateHasChanged();

		IsBusy = false;
	}
	#endregion

	#region markup
	/// <summary>
	/// Sequence numbers are fixed per source position, and conditional branches use distinct ones,
	/// so Blazor's diffing can match elements between renders. A width of 768 counts as wide and
	/// gets the long labels, while 767 gets the short ones.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		var isWideScreen = DOMWindowService.Width > 767.98;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "comment-item");
		builder.AddAttribute(2, "data-testid", "comment-item");
		builder.AddAttribute(3, CssScope);

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "comment-content-wrapper");
		builder.AddAttribute(6, CssScope);

		builder.OpenElement(7, "div");
		// Adds seller-content when the cached author flag marks the listing owner.
		builder.AddAttribute(8, "class", "comment-content " + (Comment.CachedAuthorIsListingOwner ? "seller-content" : ""));
		builder.AddAttribute(9, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, HideMentionDropdown));
		builder.AddAttribute(10, CssScope);

		builder.OpenElement(11, "div");
		builder.AddAttribute(12, "class", "comment-header");
		builder.AddAttribute(13, CssScope);

		builder.OpenElement(14, "div");
		builder.AddAttribute(15, "class", "user-name-wrapper");
		builder.AddAttribute(16, "data-testid", "username-wrapper-in-comment-section");
		builder.AddAttribute(17, CssScope);

		builder.OpenElement(18, "a");
		builder.AddAttribute(19, "href", "/user/" + Comment.CachedAuthorUsername);
		builder.AddAttribute(20, "class", "user-name-button");
		builder.AddAttribute(21, CssScope);
		// The star appears only when the loaded user has both a verified email and a verified ID.
		if (commentUser.HasVerifiedEmail && commentUser.HasVerifiedID)
		{
			builder.OpenComponent<Image>(22);
			builder.AddComponentParameter(23, "src", "/Assets/Icons/star.svg");
			builder.AddComponentParameter(24, "alt", "Verified");
			builder.CloseComponent();
		}
		builder.AddContent(25, Comment.CachedAuthorUsername);
		builder.CloseElement();

		if (IsBid)
		{
			builder.OpenComponent<Badge>(26);
			builder.AddComponentParameter(27, "ClassName", "winner");
			builder.AddComponentParameter(28, "Text", "$" + Price);
			builder.CloseComponent();
		}
		if (IsSeller)
		{
			builder.OpenComponent<ImageWithText>(29);
			builder.AddComponentParameter(30, "ClassName", "seller");
			builder.AddComponentParameter(31, "ImageHidden", true);
			builder.AddComponentParameter(32, "Text", "Seller");
			builder.CloseComponent();
		}
		builder.CloseElement();

		builder.AddMarkupContent(33, "\n\t\t\t\t");
		builder.OpenComponent<ImageWithText>(34);
		builder.AddComponentParameter(35, "TestId", "time-of-addition-of-the-comment");
		builder.AddComponentParameter(36, "ClassName", "time");
		builder.AddComponentParameter(37, "Text", Time);
		builder.CloseComponent();
		builder.CloseElement();

		builder.AddMarkupContent(38, "\n\t\t\t");
		builder.OpenElement(39, "pre");
		builder.AddAttribute(40, "class", "text-wrapper");
		builder.AddAttribute(41, "data-testid", "comment-content-wrapper-in-comment-section");
		builder.AddAttribute(42, CssScope);
		// Mention spans render as MentionView with only Username set, taken from the span text as
		// stored. Other spans are written as text inside pre, so spacing and line breaks survive.
		foreach (var span in Comment.Text.Spans)
		{
			if (span.Type == RichTextSpanType.UserMention)
			{
				builder.OpenComponent<MentionView>(43);
				builder.AddComponentParameter(44, "UserDto", new PublicUserDto { Username = span.Text });
				builder.CloseComponent();
			}
			else
			{
				builder.AddContent(45, span.Text);
			}
		}
		builder.CloseElement();
		builder.CloseElement();

		if (IsReplying)
		{
			builder.OpenElement(46, "div");
			builder.AddAttribute(47, "class", "comment-input-wrapper");
			builder.AddAttribute(48, CssScope);

			builder.OpenComponent<CommentInput>(49);
			builder.AddComponentParameter(50, "Value", Reply);
			builder.AddComponentParameter(51, "AutoFocus", true);
			builder.AddComponentParameter(52, "OnEscapePressed", EventCallback.Factory.Create(this, StopReplying));
			builder.AddComponentParameter(53, "SuggestionLimit", suggestionLimit);
			builder.AddComponentParameter(54, "OnChange", EventCallback.Factory.Create<RichText>(this, HandleChange));
			builder.AddComponentParameter(55, "Placeholder", "Tag the seller with @ to ask a question");
			// Enter and the Publish button both go to AddCommentAsync, while Escape and Cancel
			// both go to StopReplying.
			builder.AddComponentParameter(56, "OnEnterPressed", EventCallback.Factory.Create<RichText>(this, AddCommentAsync));
			builder.CloseComponent();

			builder.AddMarkupContent(57, "\n\n\t\t\t\t");
			builder.OpenElement(58, "div");
			builder.AddAttribute(59, "class", "d-flex justify-content-end w-100 z-1 gap-3 mb-2");
			builder.AddAttribute(60, CssScope);

			builder.OpenComponent<Button>(61);
			builder.AddComponentParameter(62, "ClassName", "comment secondary");
			builder.AddComponentParameter(63, "Text", "Cancel");
			builder.AddComponentParameter(64, "OnClick", EventCallback.Factory.Create(this, StopReplying));
			builder.AddComponentParameter(65, "IsDisabled", IsBusy);
			builder.AddComponentParameter(66, "TestId", "cancel-button");
			builder.CloseComponent();

			builder.AddMarkupContent(67, "\n\n\t\t\t\t\t");
			builder.OpenComponent<Button>(68);
			builder.AddComponentParameter(69, "ClassName", "comment dark");
			builder.AddComponentParameter(70, "Type", "button");
			builder.AddComponentParameter(71, "Text", isWideScreen ? "Publish reply" : "Publish");
			builder.AddComponentParameter(72, "OnClick", EventCallback.Factory.Create(this, AddCommentAsync));
			builder.AddComponentParameter(73, "IsBusy", IsBusy);
			builder.AddComponentParameter(74, "TestId", "publish-reply-button");
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			var isOwnComment = Comment.AuthorUserProfileId == UserService.User?.Id;

			builder.OpenElement(75, "div");
			builder.AddAttribute(76, "class", "reply-container");
			builder.AddAttribute(77, CssScope);

			builder.OpenElement(78, "div");
			builder.AddAttribute(79, "class", "d-flex align-items-center gap-1 actions-wrap");
			builder.AddAttribute(80, "data-testid", "react-to-a-comment-wrapper");
			builder.AddAttribute(81, CssScope);
			if (!HasCommentBan)
			{
				// The Reply button is hidden once the listing's auction is closed.
				if (!IsReplying && Listing.Public.Auction.Status != ListingAuctionStatus.Closed)
				{
					builder.OpenComponent<Button>(82);
					builder.AddComponentParameter(83, "ClassName", "reply f-white");
					builder.AddComponentParameter(84, "TestId", "reply-to-comment-button");
					builder.AddComponentParameter(85, "Image", "/Assets/Icons/reply.svg");
					builder.AddComponentParameter(86, "Text", isWideScreen ? "Reply to this comment" : "Reply");
					builder.AddComponentParameter(87, "OnClick", EventCallback.Factory.Create(this, HandleReplyButtonClickedAsync));
					builder.CloseComponent();
				}

				builder.OpenComponent<Button>(88);
				builder.AddComponentParameter(89, "ClassName", Comment.IsUserLiked ? "like active f-white" : "like f-white");
				builder.AddComponentParameter(90, "TestId", "like-or-dislike-a-comment-button");
				builder.AddComponentParameter(91, "Image", "/Assets/Icons/like.svg");
				// A count of zero or less shows the word "Like" instead of a number.
				builder.AddComponentParameter(92, "Text", Comment.CachedThumbsUpCount <= 0 ? "Like" : Comment.CachedThumbsUpCount.ToString());
				builder.AddComponentParameter(93, "OnClick", EventCallback.Factory.Create(this, HandleLikeAsync));
				builder.CloseComponent();

				// Flagging is offered only on other users' comments, while Delete below is offered
				// only on one's own.
				if (!isOwnComment)
				{
					builder.OpenComponent<Button>(94);
					builder.AddComponentParameter(95, "ClassName", IsFlagged ? "like active" : "like");
					builder.AddComponentParameter(96, "TestId", "flag-as-not-constructive-button");
					builder.AddComponentParameter(97, "Text", isWideScreen ? "Flag as not constructive" : "Flag");
					builder.AddComponentParameter(98, "OnClick", EventCallback.Factory.Create(this, HandleFlagClickedAsync));
					builder.CloseComponent();
				}
			}
			builder.CloseElement();

			builder.AddMarkupContent(99, "\n\t\t\t\t");
			builder.OpenElement(100, "div");
			builder.AddAttribute(101, "class", "d-flex align-items-center gap-1");
			builder.AddAttribute(102, CssScope);
			if (isOwnComment && !HasCommentBan)
			{
				builder.OpenComponent<Button>(103);
				builder.AddComponentParameter(104, "ClassName", "like delete");
				builder.AddComponentParameter(105, "TestId", "delete-a-comment-button");
				builder.AddComponentParameter(106, "Text", isWideScreen ? "Delete comment" : "Delete");
				builder.AddComponentParameter(107, "OnClick", EventCallback.Factory.Create(this, HandleDeleteClickedAsync));
				builder.CloseComponent();
			}
			// The replies toggle appears only when the comment has replies; the counter is passed
			// as a string.
			if (Comment.Replies.Count > 0)
			{
				builder.OpenElement(108, "div");
				builder.AddAttribute(109, "class", "replies-wrapper " + OpenClass);
				builder.AddAttribute(110, "data-testid", "show-or-hide-replies");
				builder.AddAttribute(111, CssScope);
				builder.OpenComponent<CommentReplyList>(112);
				builder.AddComponentParameter(113, "ClassName", "replies");
				builder.AddComponentParameter(114, "RepliesCounter", Comment.Replies.Count.ToString());
				builder.AddComponentParameter(115, "Text", isWideScreen ? "Replies" : "");
				builder.AddComponentParameter(116, "OnClick", EventCallback.Factory.Create(this, HandleReplyCountClickAsync));
				builder.CloseComponent();
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(117, "\n\n");
		// Rendered on every pass, after all other content, so the reference capture keeps
		// _signDialog assigned. CanSkip false keeps the user from skipping the required steps.
		builder.OpenComponent<SignDialog>(118);
		builder.AddComponentParameter(119, "RequiredSteps", RegisterBidderFlowUtility.RequiredSteps);
		builder.AddComponentParameter(120, "CanSkip", false);
		builder.AddComponentReferenceCapture(121, dialog => _signDialog = (SignDialog)dialog);
		builder.CloseComponent();
	}

	/// <summary>
	/// Only verified bidders and sellers may reply; others get the sign dialog. The editor is
	/// seeded with a mention of the author, whose id goes in AssociatedData for AddCommentAsync to
	/// parse, plus a space.
	/// </summary>
	private async Task HandleReplyButtonClickedAsync()
	{
		if (!UserService.IsVerifiedBidder() && UserService.User?.IsSeller != true)
		{
			await _signDialog.ShowAsync();
			return;
		}
		IsReplying = true;
		Reply = new RichText(new[] { new RichTextSpan(RichTextSpanType.UserMention, "@" + Comment.CachedAuthorUsername, Comment.AuthorUserProfileId.ToString()), new RichTextSpan(" ") });
	}

	/// <summary>
	/// Passes the comment to the parent, which decides what flagging does.
	/// </summary>
	private async Task HandleFlagClickedAsync()
	{
		await OnFlag.InvokeAsync(Comment);
	}
	/// <summary>
	/// Hands the comment to the parent; this component does not remove itself.
	/// </summary>
	private async Task HandleDeleteClickedAsync()
	{
		await OnDelete.InvokeAsync(Comment);
	}
	/// <summary>
	/// Reply is left as it is; the next Reply click overwrites it with a fresh mention seed.
	/// </summary>
	private void StopReplying()
	{
		IsReplying = false;
		StateHasChanged();
	}

	#endregion
}
