/*
 * Renders the comments and questions section of an auction listing. It shows a form area whose
 * content depends on whether commenting is enabled, the user's sign-in, ban, verification and
 * seller status, and the auction status. Below that comes a newest-first list of comments with
 * their replies, followed by three dialogs whose instances are captured for later use. Comments
 * and the user are read from CommentService and UserService on each render, and the handlers added
 * in OnInitialized re-render on comment, user, update and resize events until Dispose removes
 * them. Deleting takes two steps: a click opens the remove modal, and its confirm callback runs
 * DeleteCommentAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Phoenix.Base.Shared.Services;
using Phoenix.Common.Enums;
using Phoenix.Common.Results;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Comments;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Modals;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Utility;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Comment;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Exceptions;
using Phoenix.Website.Shared.Services;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public class QuestionsAndComments : ComponentBase, IDisposable
{
	/// <summary>
	/// Attribute added to every element this component writes. The literal markup strings below
	/// repeat the same value, so a change here must also be made in those strings.
	/// </summary>
	private const string ScopeAttribute = "b-8wlt6kur1e";
	/// <summary>
	/// Shared class list for the message row that replaces the input when the user cannot comment.
	/// It is concatenated into raw markup inside double quotes, so it must not contain a double
	/// quote.
	/// </summary>
	private const string CommentContentClass = "comment-content d-flex justify-content-between align-items-start align-items-sm-center gap-2 flex-column flex-sm-row";

	[Parameter] 
	public long ListingId { get; set; }
	[Parameter] 
	public bool IsCommentingEnabled { get; set; }
	[Parameter] 
	public long SellerId { get; set; }
	[Inject] 
	private ICommentService CommentService { get; set; }
	[Inject] 
	private BiddingService BiddingService { get; set; }
	[Inject] 
	private UserService UserService { get; set; }
	[Inject] 
	private AlertService AlertService { get; set; }
	[Inject] 
	private MentionService MentionService { get; set; }
	[Inject] 
	protected IDOMWindowService DOMWindowService { get; set; }
	[Inject] 
	protected NavigationManager NavigationManager { get; set; }
	[Inject]
	protected MetaPixelService MetaPixelService { get; set; }
	[Inject] 
	private GoogleAnalyticsService GoogleAnalyticsService { get; set; }

	/// <summary>
	/// Listing.Public.Auction is dereferenced on every render without null checks, so it must be
	/// populated before rendering.
	/// </summary>
	[Parameter]
	public ListingDto Listing { get; set; } = new();
	/// <summary>
	/// Filled by the reference captures at the end of BuildRenderTree and null until the first
	/// render, so the handlers that call ShowAsync on them depend on that render having happened.
	/// </summary>
	private SignDialog _signDialog;
	private RemoveCommentModal _removeDialog;
	private FlagCommentDialog _flagCommentDialog;

	/// <summary>
	/// Current draft. HandleChange replaces it on each edit, and a successful post resets it to a
	/// new instance.
	/// </summary>
	private RichText Comment { get; set; } = new();

	private bool isLoading = true;
	private bool IsLogin { get; set; }
	
	/// <summary>
	/// True while AddCommentAsync awaits the service. It blocks a second submission and drives the
	/// publish button's busy state.
	/// </summary>
	private bool IsPublishing { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Archived auctions hide erased top-level comments entirely; in other statuses they stay
		// and render as a deleted placeholder. Replies are not filtered here.
		IEnumerable<CommentDto> comments = CommentService.Comments;
		if (Listing.Public.Auction.Status == ListingAuctionStatus.Archived)
		{
			comments = comments.Where(c => !c.ErasedAt.HasValue);
		}
		// Materialised once, so the emptiness check and the list fragment enumerate the same
		// snapshot.
		var visibleComments = comments.ToArray();

		var user = UserService.User;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "questions-and-comments-container all-comments");
		builder.AddAttribute(2, "id", "comments");
		builder.AddAttribute(3, ScopeAttribute);
		builder.AddMarkupContent(4, "<div class=\"header\" b-8wlt6kur1e><h2 class=\"heading-2\" b-8wlt6kur1e>Comments & Questions</h2></div>\n\n\t");

		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "comment-form");
		builder.AddAttribute(7, "data-testid", "comment-form");
		builder.AddAttribute(8, ScopeAttribute);
		// Only the first matching branch renders: disabled, signed out, banned, neither verified
		// bidder nor seller, then auction not ended. If the auction has Ended and every earlier
		// check passes, the form area stays empty.
		if (!IsCommentingEnabled)
		{
			builder.AddMarkupContent(9, "<div class=\"" + CommentContentClass + "\" b-8wlt6kur1e>\n\t\t\t\tCommenting is currently disabled.\n\t\t\t</div>");
		}
		else if (user is null)
		{
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", CommentContentClass);
			builder.AddAttribute(12, ScopeAttribute);
			builder.AddMarkupContent(13, "\n\t\t\t\tTo write a comment, please sign in to your account\n\t\t\t\t");
			builder.OpenComponent<Button>(14);
			builder.AddComponentParameter(15, "ClassName", "dark sign-in m-0");
			builder.AddComponentParameter(16, "TestId", "sign-in-button");
			builder.AddComponentParameter(17, "Text", "Sign In");
			// Goes through HandleCommentSignInAsync so the comment sign-in flag is set before the
			// dialog opens.
			builder.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create(this, HandleCommentSignInAsync));
			builder.CloseComponent();
			builder.CloseElement();
		}
		else if (user.HasCommentBan)
		{
			builder.AddMarkupContent(19, "<div class=\"" + CommentContentClass + "\" b-8wlt6kur1e>\n\t\t\t\tThis account is banned from commenting on the platform\n\t\t\t</div>");
		}
		else if (!UserService.IsVerifiedBidder() && !user.IsSeller)
		{
			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", CommentContentClass);
			builder.AddAttribute(22, ScopeAttribute);
			builder.AddMarkupContent(23, "\n\t\t\t\tTo write a comment, you need to be a fully registered bidder.\n\t\t\t\t");
			builder.OpenComponent<Button>(24);
			builder.AddComponentParameter(25, "ClassName", "dark m-0");
			builder.AddComponentParameter(26, "TestId", "verify-email-button");
			builder.AddComponentParameter(27, "Image", "/Assets/Icons/shield-tick.svg");
			builder.AddComponentParameter(28, "Text", "Verify your account");
			builder.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create(this, async () => await _signDialog.ShowAsync()));
			builder.CloseComponent();
			builder.CloseElement();
		}
		else if (Listing.Public.Auction.Status != ListingAuctionStatus.Ended)
		{
			builder.OpenElement(30, "div");
			builder.AddAttribute(31, "class", "comment-input-wrapper");
			builder.AddAttribute(32, ScopeAttribute);
			builder.OpenComponent<CommentInput>(33);
			builder.AddComponentParameter(34, "Value", Comment);
			builder.AddComponentParameter(35, "OnChange", EventCallback.Factory.Create<RichText>(this, HandleChange));
			builder.AddComponentParameter(36, "Placeholder", "Tag the seller with @ to ask a question");
			// Enter and the publish button both call AddCommentAsync. The RichText passed by
			// OnEnterPressed is ignored and the method reads Comment, so the draft must already
			// have arrived through HandleChange.
			builder.AddComponentParameter(37, "OnEnterPressed", EventCallback.Factory.Create<RichText>(this, AddCommentAsync));
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(38, "div");
			builder.AddAttribute(39, "class", "comment-button-wrapper logged");
			builder.AddAttribute(40, ScopeAttribute);
			builder.AddMarkupContent(41, "<span class b-8wlt6kur1e>Please be respectful to the seller and other participants</span>\n\t\t\t\t\t");
			builder.OpenComponent<Button>(42);
			builder.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create(this, AddCommentAsync));
			builder.AddComponentParameter(44, "ClassName", "comment m-0 dark");
			builder.AddComponentParameter(45, "TestId", "publish-a-comment-button");
			builder.AddComponentParameter(46, "Type", "button");
			// The width is read at render time, and resize events re-render, so the label follows
			// the window: 768 gives "Publish now", 767 gives "Publish".
			builder.AddComponentParameter(47, "Text", DOMWindowService.Width > 767.98 ? "Publish now" : "Publish");
			builder.AddComponentParameter(48, "IsBusy", IsPublishing);
			builder.CloseComponent();
			builder.CloseElement();
		}
		builder.CloseElement();

		// With no visible comments the list component is not rendered at all.
		if (visibleComments.Length != 0)
		{
			builder.OpenComponent<CommentsList>(49);
			builder.AddAttribute(50, "ChildContent", (RenderFragment)(listBuilder =>
			{
				// Ordered by CommentId descending, so ids 3, 7 and 5 render as 7, 5, 3.
				foreach (var comment in visibleComments.OrderByDescending(x => x.CommentId))
				{
					// An erased comment renders only its cached author name with a note, and its
					// replies are skipped.
					if (comment.ErasedAt.HasValue)
					{
						listBuilder.OpenElement(51, "div");
						listBuilder.AddAttribute(52, "class", "deleted-comment");
						listBuilder.AddAttribute(53, ScopeAttribute);
						listBuilder.OpenElement(54, "span");
						listBuilder.AddAttribute(55, ScopeAttribute);
						listBuilder.AddContent(56, comment.CachedAuthorUsername);
						listBuilder.CloseElement();
						listBuilder.AddMarkupContent(57, " has deleted this comment.\n\t\t\t\t\t");
						listBuilder.CloseElement();
						continue;
					}

					listBuilder.OpenComponent<CommentBox>(58);
					listBuilder.AddComponentParameter(59, "Comment", comment);
					listBuilder.AddComponentParameter(60, "Listing", Listing);
					// The seller badge is shown when the author's profile id equals the SellerId
					// parameter.
					listBuilder.AddComponentParameter(61, "IsSeller", comment.AuthorUserProfileId == SellerId);
					// A change inside any comment box re-renders this whole section.
					listBuilder.AddComponentParameter(62, "OnChange", EventCallback.Factory.Create(this, StateHasChanged));
					listBuilder.AddComponentParameter(63, "OnFlag", EventCallback.Factory.Create<CommentDto>(this, HandleFlagClicked));
					listBuilder.AddComponentParameter(64, "OnDelete", EventCallback.Factory.Create<CommentDto>(this, HandleDeleteCommentClickAsync));
					listBuilder.AddComponentParameter(65, "HasCommentBan", UserService.User?.HasCommentBan ?? false);
					listBuilder.AddComponentParameter(66, "IsOpen", true);
					listBuilder.AddAttribute(67, "ChildContent", (RenderFragment)(replyBuilder =>
					{
						// No replies yields an empty fragment.
						if (comment.Replies.Count == 0)
						{
							return;
						}

						foreach (var reply in comment.Replies.OrderByDescending(x => x.CommentId))
						{
							// Erased replies become placeholders in every auction status, unlike
							// top-level comments under an archived auction.
							if (reply.ErasedAt.HasValue)
							{
								replyBuilder.OpenElement(68, "div");
								replyBuilder.AddAttribute(69, "class", "deleted-comment");
								replyBuilder.AddAttribute(70, ScopeAttribute);
								replyBuilder.OpenElement(71, "span");
								replyBuilder.AddAttribute(72, ScopeAttribute);
								replyBuilder.AddContent(73, reply.CachedAuthorUsername);
								replyBuilder.CloseElement();
								replyBuilder.AddContent(74, " has deleted this reply.");
								replyBuilder.CloseElement();
								continue;
							}

							// Each reply also receives its parent as MainComment and IsReply set
							// to true.
							replyBuilder.OpenComponent<CommentItem>(75);
							replyBuilder.AddComponentParameter(76, "Comment", reply);
							replyBuilder.AddComponentParameter(77, "MainComment", comment);
							replyBuilder.AddComponentParameter(78, "Listing", Listing);
							replyBuilder.AddComponentParameter(79, "IsReply", true);
							replyBuilder.AddComponentParameter(80, "IsSeller", reply.AuthorUserProfileId == SellerId);
							replyBuilder.AddComponentParameter(81, "HasCommentBan", UserService.User is not null && UserService.User.HasCommentBan);
							replyBuilder.AddComponentParameter(82, "OnChange", EventCallback.Factory.Create(this, StateHasChanged));
							replyBuilder.AddComponentParameter(83, "OnFlag", EventCallback.Factory.Create<CommentDto>(this, HandleFlagClicked));
							replyBuilder.AddComponentParameter(84, "OnDelete", EventCallback.Factory.Create<CommentDto>(this, HandleDeleteCommentClickAsync));
							replyBuilder.CloseComponent();
						}
					}));
					listBuilder.CloseComponent();
				}
			}));
			builder.CloseComponent();
		}
		builder.CloseElement();

		builder.AddMarkupContent(85, "\n\n");
		// Rendered unconditionally and not skippable, with the bidder registration steps required.
		// Every sign-in or verification prompt in this class shows this captured instance.
		builder.OpenComponent<SignDialog>(86);
		builder.AddComponentParameter(87, "RequiredSteps", RegisterBidderFlowUtility.RequiredSteps);
		builder.AddComponentParameter(88, "CanSkip", false);
		builder.AddComponentReferenceCapture(89, value => _signDialog = (SignDialog)value);
		builder.CloseComponent();

		builder.AddMarkupContent(90, "\n");
		builder.OpenComponent<FlagCommentDialog>(91);
		builder.AddComponentReferenceCapture(92, value => _flagCommentDialog = (FlagCommentDialog)value);
		builder.CloseComponent();

		builder.AddMarkupContent(93, "\n");
		builder.OpenComponent<RemoveCommentModal>(94);
		builder.AddComponentParameter(95, "TestId", "delete-comment-confirmation-dialog");
		// Confirming calls DeleteCommentAsync with the comment that HandleDeleteCommentClickAsync
		// stored on the modal.
		builder.AddComponentParameter(96, "OnRemoveCommentClicked", EventCallback.Factory.Create<CommentDto>(this, DeleteCommentAsync));
		builder.AddComponentReferenceCapture(97, value => _removeDialog = (RemoveCommentModal)value);
		builder.CloseComponent();
	}

	/// <summary>
	/// Each handler added here has a matching removal in Dispose, so any new subscription needs one
	/// there too.
	/// </summary>
	protected override void OnInitialized()
	{
		UserService.OnUserChanged += CheckUserSellerStatus;
		CommentService.OnCommentsChange += CommentService_OnCommentsChange;
		DOMWindowService.OnResize += DOMWindowService_OnResize;
		UserService.OnUpdate += StateHasChanged;
	}

	protected override void OnAfterRender(bool firstRender)
	{
		// Handle hash URLs after initial render and data loading
		if (firstRender && NavigationManager.Uri.Contains("#comments"))
		{
			// Trigger a re-render and scroll to the comments section
			NavigationManager.NavigateTo(NavigationManager.Uri, forceLoad: false, replace: false);
		}
	}

	/// <summary>
	/// Set only by HandleCommentSignInAsync and cleared only by CheckUserSellerStatus. The sign
	/// dialog is therefore auto-closed only when the comment form's sign-in button opened it.
	/// </summary>
	private bool isInCommentSignFlow = false;
	
	/// <summary>
	/// Runs on every user change and always re-renders. The dialog is hidden only when all four
	/// conditions hold.
	/// </summary>
	private void CheckUserSellerStatus()
	{
		// If user has become a seller while they were in the seller upgrade flow.
		if (UserService.User is not null && UserService.User.IsSeller && _signDialog.IsVisible && isInCommentSignFlow)
		{
			_signDialog.IsVisible = false;
			isInCommentSignFlow = false;
		}

		StateHasChanged();
	}

	public void Dispose()
	{
		CommentService.OnCommentsChange -= CommentService_OnCommentsChange;
		UserService.OnUserChanged -= CheckUserSellerStatus;
		DOMWindowService.OnResize -= DOMWindowService_OnResize;
		UserService.OnUpdate -= StateHasChanged;
	}

	/// <summary>
	/// A re-render is needed because the publish button label depends on window width.
	/// </summary>
	private void DOMWindowService_OnResize()
	{
		StateHasChanged();
	}

	private void CommentService_OnCommentsChange()
		=> StateHasChanged();
	
	
	private void HandleChange(RichText value) =>
		Comment = value;

	private async Task AddCommentAsync()
	{
		if (IsPublishing) return;
		// Drafts equal to RichText.Empty or made only of whitespace are ignored.
		if (Comment == RichText.Empty || RichText.IsWhiteSpace(Comment)) return;
		// Each mention span becomes a profile id by parsing AssociatedData as a long, with leading
		// "@" characters trimmed from the username. For example, "@driver" with data "42" gives
		// Username "driver" and UserProfileId 42. Non-numeric data throws here, before
		// IsPublishing is set.
		var dto = new CreateCommentDto
		{
			ListingId = ListingId,
			ReplyToCommentId = null,
			Text = Comment,
			MentionUserProfileIds  = Comment.Spans
			.Where(s => s.Type == RichTextSpanType.Mention)
			.Select(s => new UserMentionSuggestionDto()
			{
				Username = s.Text.TrimStart('@'),
				UserProfileId = long.Parse(s.AssociatedData)
			})
			.ToList()
		};
		IsPublishing = true;

		var result = await CommentService.AddAsync(dto);
		// Failures come back in result.Exception. A global-disable error sets IsCommentingEnabled
		// to false, so the next render shows the disabled message. Any other error keeps the draft
		// so the user can try again.
		if (result.Exception is not null)
		{
			if (result.Exception is GlobalCommentDisabledException)
			{
				AlertService.Add(AlertType.Error, "Commenting is currently disabled.");
				IsCommentingEnabled = false;
				IsPublishing = false;
				StateHasChanged();
				return;
			}
			
			AlertService.Add(AlertType.Error, "Sorry, something went wrong :(");
			IsPublishing = false;
			StateHasChanged();
			return;
		}

		// Tracking and the draft reset happen only on success.
		MetaPixelService.TrackCustom("Comment", null);
		GoogleAnalyticsService.Track("comment", null);

		IsPublishing = false;
		// CommentInput receives Comment as its Value, so the fresh instance empties the input on
		// the re-render.
		Comment = new RichText();
		StateHasChanged();
	}

	private async Task HandleFlagClicked(CommentDto comment)
	{
		// Flagging needs a signed-in user with a verified email; anyone else gets the sign dialog.
		if (UserService.User is null || !UserService.User.IsEmailAddressVerified)
		{
			await _signDialog.ShowAsync();
			return;
		}
		
		// The target comment is stored on the dialog before it is shown.
		_flagCommentDialog.CommentDto = comment;
		await _flagCommentDialog.ShowAsync();
		StateHasChanged();
	}
	
	private async Task HandleDeleteCommentClickAsync(CommentDto comment)
	{
		// Only a sign-in check is made before the confirmation modal opens.
		if (UserService.User is null)
		{
			await _signDialog.ShowAsync();
			return;
		}
		
		_removeDialog.Comment = comment;
		await _removeDialog.ShowAsync();
	}

	private async Task DeleteCommentAsync(CommentDto comment)
	{
		// Sign-in is checked again at confirmation time, separately from the check made when the
		// modal opened.
		if (UserService.User is null)
		{
			await _signDialog.ShowAsync();
			return;
		}

		var dto = new DeleteCommentDto
		{
			CommentId = comment.CommentId,
		};
		
		var success = await CommentService.DeleteAsync(dto);

		// DeleteAsync reports failure as false. In that case an error alert is shown and no
		// re-render is requested here.
		if (!success)
		{
			AlertService.Add(AlertType.Error, "Failed to delete comment");
			return;
		}

		AlertService.Add(AlertType.Success, "The comment has been deleted successfully");
		StateHasChanged();
	}

	private async Task HandleCommentSignInAsync()
	{
		// Mark that we are entering the comment sign-in flow. Used to decide whether or not to close the sign dialog after sign-in.
		isInCommentSignFlow = true;
		await _signDialog.ShowAsync();
	}
}
