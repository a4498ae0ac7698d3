/*
 * Renders the signed-in user's profile page as four blocks (public profile, account, bidding
 * address and payment cards), followed by six dialogs, all built directly in BuildRenderTree. Each
 * editable field has a current value and an Initial snapshot, both filled by LoadUserInfo. The
 * input handlers compare the two to set per-field changed flags, and those flags enable each
 * block's save button and decide which fields go into the UserDto that block's save method sends.
 * LoadUserInfo runs at initialization and again whenever UserService raises OnUserChanged or
 * OnUpdate, overwriting the current values each time. Payment cards come from CardService and are
 * reloaded whenever a card dialog reports success; dialog references are captured during
 * rendering, so the click handlers that use them depend on a render having reached the dialogs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Common.Data;
using Phoenix.Common.Enums;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Profile;
using Phoenix.Website.Frontend.Components.Selectors;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Frontend.Common;
using Microsoft.JSInterop;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos.Address;
using Phoenix.Website.Backend.Dtos;
using UiBase = Phoenix.Website.Frontend.Components.Base;

namespace Phoenix.Website.Frontend.Pages;

/// <summary>
/// Served at /my-profile inside ProfileLayout; the false argument to the WebAssembly render-mode
/// attribute turns prerendering off, so the component is only created in the browser.
/// </summary>
[Layout(typeof(ProfileLayout))]
[Route("/my-profile")]
[RenderModeInteractiveWebAssembly(false)]
public class MyProfilePage : ComponentBase, IDisposable
{
	/// <summary>
	/// Attribute name added to every element this class opens itself, matching the attribute
	/// already written into the literal markup strings, so style rules keyed on it apply to both
	/// kinds of element alike.
	/// </summary>
	private const string CssScope = "b-dgws94xbyq";

	/// <summary>
	/// Visual state passed to the username lock input; every username edit resets it to Normal, and
	/// an unavailable-username response from the server sets it to Error.
	/// </summary>
	private FormState UsernameField = FormState.Normal;
	/// <summary>
	/// Set by LoadUserInfo to Disabled once the email is verified, otherwise Normal; the email
	/// input has no change handler, so this page never edits the address.
	/// </summary>
	private FormState EmailField = FormState.Normal;

	[Parameter] public EventCallback BackToMobileProfileMenu { get; set; }

	/// <summary>
	/// UserService holds the current user and performs the profile updates; every render, load and
	/// save step reads UserService.User.
	/// </summary>
	[Inject] protected UserService UserService { get; set; } = null!;
	[Inject] protected AlertService AlertService { get; set; } = null!;
	[Inject] public IJSRuntime JSRuntime { get; set; } = null!;
	[Inject] protected ProfileClient ProfileClient { get; set; } = null!;
	[Inject] protected NavigationManager NavigationManager { get; set; } = null!;
	[Inject] protected CardService CardService { get; set; } = null!;

	/// <summary>
	/// Cards shown in the Bidding Source block; LoadPaymentCardsAsync replaces the whole list, and
	/// its count alone chooses between the empty layout and the card list.
	/// </summary>
	private List<PaymentCardDto> Cards { get; set; } = [];
	private string OldProfilePhoto { get; set; } = "";
	/// <summary>
	/// Photo shown in the image input: the pending upload while one exists, otherwise the user's
	/// stored photo.
	/// </summary>
	private string ProfilePhoto { get; set; } = "";
	/// <summary>
	/// Pending photo value from the input; when IsProfilePhotoChanged is set, a blank value here is
	/// sent to the server as an empty string.
	/// </summary>
	private string NewProfilePhoto { get; set; } = "";
	private string Bio { get; set; } = "";
	private string Username { get; set; } = "";
	private string Email { get; set; } = "";
	private string GivenNames { get; set; } = "";
	private string LastName { get; set; } = "";
	private List<string> IdPhotos { get; set; } = [];

	/// <summary>
	/// Initial values hold the last loaded server state; handlers compare edits against them, so
	/// typing a field back to its original value clears that field's changed flag.
	/// </summary>
	private string InitialBio { get; set; } = "";
	private string InitialUsername { get; set; } = "";
	private string InitialEmail { get; set; } = "";
	private string InitialGivenNames { get; set; } = "";
	private string InitialLastName { get; set; } = "";
	/// <summary>
	/// Separate copy of the address fields, needed because Address refers to the user's own
	/// AddressDto object and is edited in place.
	/// </summary>
	private AddressDto InitialAddress { get; set; } = new();

	private bool IsBusy { get; set; }
	/// <summary>
	/// Each busy flag is passed to its block's save button while that block's update call is
	/// awaited.
	/// </summary>
	private bool IsSaveProfileBusy { get; set; }
	private bool IsSaveAccountBusy { get; set; }
	private bool IsSaveBiddingDetailsBusy { get; set; }
	/// <summary>
	/// Saved flags turn a save button green and change its text to Changes saved; every input
	/// handler of the block sets its flag back to false.
	/// </summary>
	private bool IsMyProfileSaved { get; set; }
	private bool IsMyAccountSaved { get; set; }
	private bool IsBiddingDetailsSaved { get; set; }
	/// <summary>
	/// Per-field changed flags; a block's save button is disabled while all of its flags are false,
	/// and its save method returns at once in that case.
	/// </summary>
	private bool IsProfilePhotoChanged { get; set; }
	private bool IsUsernameChanged { get; set; }
	private bool IsBioChanged { get; set; }
	private bool IsGivenNamesChanged { get; set; }
	private bool IsLastNameChanged { get; set; }
	private bool IsAddressChanged { get; set; }
	private bool IsCityChanged { get; set; }
	private bool IsCountryChanged { get; set; }
	private bool IsStateNameChanged { get; set; }
	private bool IsPostalCodeChanged { get; set; }
	/// <summary>
	/// Set after an unavailable-username response; an alert is added only when the flag is already
	/// set, and any username edit clears it again.
	/// </summary>
	private bool IsUsernameTakenAlreadyDisplayed { get; set; }
	/// <summary>
	/// Lock state of the username input, starting locked; the input reports changes through
	/// HandleLockChange, and a successful profile save locks it again.
	/// </summary>
	private bool IsLocked { get; set; } = true;
	/// <summary>
	/// LoadUserInfo sets this to the same object as UserService.User.Address, so the address
	/// handlers change the user's address in place before anything is saved.
	/// </summary>
	private AddressDto Address { get; set; } = null!;

	/// <summary>
	/// Decides whether the Verify button is shown beside the email input.
	/// </summary>
	private bool IsEmailVerified { get; set; }
	private bool IsPhoneNumberVerified { get; set; }

	/// <summary>
	/// Dialog references filled by AddComponentReferenceCapture during rendering; they stay null
	/// until a render reaches the dialogs, which only happens when a user exists.
	/// </summary>
	SignDialog _signDialog = null!;
	AddCardDialog _addCardDialog = null!;
	AddIDDialog _addIDDialog = null!;
	ChangePasswordDialog _changePasswordDialog = null!;
	MakeCardDefaultDialog _makeCardDefaultDialog = null!;
	RemoveCardDialog _removeCardDialog = null!;

	#region Rendering

	/// <summary>
	/// Builds the markup directly through RenderTreeBuilder. Each sequence number is tied to one
	/// position in this method so the renderer can match frames between renders. Keep each number
	/// with its call when moving code, and give new calls numbers not already used here.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Title and head tags are emitted before the user check, so the page gets its title and
		// meta tags even when no user is signed in.
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
		{
			title.AddContent(2, "EVTARO Cars | My Profile");
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(3, "\n\n");
		builder.OpenComponent<HeadContent>(4);
		builder.AddAttribute(5, "ChildContent", (RenderFragment)(head =>
		{
			head.AddMarkupContent(6, "<meta property=\"og:title\" content=\"EVTARO Cars | My Profile\" b-dgws94xbyq>\n\t<meta property=\"og:description\" content=\"EVTARO Cars | My Profile\" b-dgws94xbyq>\n\t<meta name=\"description\" content=\"EVTARO Cars | My Profile\" b-dgws94xbyq>\n\t<meta property=\"og:site_name\" content=\"EVTARO Cars\" b-dgws94xbyq>\n    ");
			head.OpenElement(7, "meta");
			head.AddAttribute(8, "property", "og:url");
			// og:url uses the current address, so it follows whatever path and query the browser
			// is on.
			head.AddAttribute(9, "content", NavigationManager.Uri);
			head.AddAttribute(10, CssScope);
			head.CloseElement();
			head.AddMarkupContent(11, "\n    <meta property=\"og:type\" content=\"website\" b-dgws94xbyq>\n\t");
			head.OpenElement(12, "meta");
			head.AddAttribute(13, "property", "og:image");
			// NavigationManager.BaseUri ends with a slash, so appending the relative asset path
			// yields an absolute image address.
			head.AddAttribute(14, "content", NavigationManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
			head.AddAttribute(15, CssScope);
			head.CloseElement();
			head.AddMarkupContent(16, "\n\t<link href=\"https://selvavo.com/my-profile\" rel=\"canonical\" b-dgws94xbyq>");
		}));
		builder.CloseComponent();

		// Nothing below renders without a user. This also stops the Address fields from being
		// read, since LoadUserInfo only fills them when a user exists.
		if (UserService.User == null)
		{
			return;
		}

		builder.OpenElement(17, "section");
		builder.AddAttribute(18, "class", "page-container sub-section-container");
		builder.AddAttribute(19, "data-testid", "my-profile-section");
		builder.AddAttribute(20, CssScope);
		builder.AddMarkupContent(21, "<header class=\"sub-section-head\" b-dgws94xbyq><div class=\"head\" b-dgws94xbyq><h1 data-testid=\"my-profile-title\" b-dgws94xbyq>My <span b-dgws94xbyq>Profile</span></h1>\n\t\t\t\t<p class=\"pt-0\" b-dgws94xbyq>Manage your profile from here</p></div></header>\n\t    ");

		// My profile
		builder.OpenElement(22, "div");
		builder.AddAttribute(23, "class", "profile-wrap accented");
		builder.AddAttribute(24, CssScope);
		builder.OpenElement(25, "div");
		builder.AddAttribute(26, "class", "center flex");
		builder.AddAttribute(27, CssScope);
		builder.OpenElement(28, "div");
		builder.AddAttribute(29, "class", "profile-image-wrap");
		builder.AddAttribute(30, CssScope);
		builder.OpenElement(31, "div");
		builder.AddAttribute(32, "class", "form-item label align-items-start");
		builder.AddAttribute(33, CssScope);
		builder.AddMarkupContent(34, "<label b-dgws94xbyq>Profile Image</label>\n\t\t\t\t\t    ");
		// The photo input shows ProfilePhoto and reports new values, including the CancelDeletion
		// value, through HandleProfilePhotoChange.
		builder.OpenComponent<UiBase.ProfileImageInput>(35);
		builder.AddComponentParameter(36, "Value", ProfilePhoto);
		builder.AddComponentParameter(37, "TestId", "profile-image-input");
		// Callbacks created with this page as receiver make the page re-render after the handler
		// finishes, which is why most input handlers never call StateHasChanged themselves.
		builder.AddComponentParameter(38, "OnChange", EventCallback.Factory.Create<string>(this, HandleProfilePhotoChange));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(39, "\n\t\t\t    ");
		builder.OpenElement(40, "div");
		builder.AddAttribute(41, "class", "form-grid");
		builder.AddAttribute(42, CssScope);
		builder.OpenElement(43, "div");
		builder.AddAttribute(44, "class", "row");
		builder.AddAttribute(45, CssScope);
		builder.OpenElement(46, "div");
		builder.AddAttribute(47, "class", "col-xl-6");
		builder.AddAttribute(48, CssScope);
		builder.OpenElement(49, "div");
		builder.AddAttribute(50, "class", "form-item");
		builder.AddAttribute(51, CssScope);
		builder.OpenElement(52, "div");
		builder.AddAttribute(53, "class", "input-wrapper label");
		builder.AddAttribute(54, CssScope);
		builder.AddMarkupContent(55, "<label b-dgws94xbyq>Public username</label>\n\t\t\t\t\t\t\t\t    ");
		// InitialValue is read straight from the user object on each render, while Value carries
		// the edit in progress.
		builder.OpenComponent<UiBase.LockInput>(56);
		builder.AddComponentParameter(57, "InitialValue", UserService.User.Username);
		builder.AddComponentParameter(58, "IsLocked", IsLocked);
		builder.AddComponentParameter(59, "Value", Username);
		builder.AddComponentParameter(60, "OnChange", EventCallback.Factory.Create<string>(this, HandleUsernameChange));
		builder.AddComponentParameter(365, "OnLockChange", EventCallback.Factory.Create<bool>(this, HandleLockChange));
		builder.AddComponentParameter(366, "FormState", UsernameField);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(61, "\n\t\t\t\t    ");
		builder.OpenElement(62, "div");
		builder.AddAttribute(63, "class", "form-item");
		builder.AddAttribute(64, CssScope);
		builder.OpenComponent<UiBase.Textarea>(65);
		builder.AddComponentParameter(66, "Label", "Bio");
		builder.AddComponentParameter(67, "Id", "bio");
		builder.AddComponentParameter(68, "TestId", "bio-input");
		builder.AddComponentParameter(69, "Placeholder", "What do you want other users to know about? What cars do you like etc.");
		builder.AddComponentParameter(70, "Value", Bio);
		builder.AddComponentParameter(71, "OnInput", EventCallback.Factory.Create<string>(this, HandleUserBioInput));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(72, "\n\t\t    ");
		builder.OpenElement(73, "div");
		builder.AddAttribute(74, "class", "bottom");
		builder.AddAttribute(75, CssScope);
		builder.OpenComponent<UiBase.Button>(76);
		builder.AddComponentParameter(77, "TestId", "my-profile-save-changes-button");
		// The button's styling and text follow IsMyProfileSaved; it stays disabled until the
		// photo, username or bio differ from what was loaded.
		builder.AddComponentParameter(78, "ClassName", IsMyProfileSaved ? "green m-0" : "dark m-0");
		builder.AddComponentParameter(79, "IsDisabled", !IsProfilePhotoChanged && !IsUsernameChanged && !IsBioChanged);
		builder.AddComponentParameter(80, "Text", IsMyProfileSaved ? "Changes saved" : "Save changes");
		builder.AddComponentParameter(81, "OnClick", EventCallback.Factory.Create(this, SaveMyProfileChangesAsync));
		builder.AddComponentParameter(82, "IsBusy", IsSaveProfileBusy);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();

		// My account
		builder.AddMarkupContent(83, "\n\n\t\t");
		builder.AddMarkupContent(84, "<header class=\"sub-section-head\" b-dgws94xbyq><div class=\"head\" b-dgws94xbyq><h2 b-dgws94xbyq>My <span b-dgws94xbyq>Account</span></h2>\n\t\t\t\t<p class=\"pt-0\" b-dgws94xbyq>Manage your account from here</p></div></header>\n\t\t");
		builder.OpenElement(85, "div");
		builder.AddAttribute(86, "class", "profile-wrap p-0");
		builder.AddAttribute(87, CssScope);
		builder.OpenElement(88, "div");
		builder.AddAttribute(89, "class", "row justify-content-between");
		builder.AddAttribute(90, CssScope);
		builder.OpenElement(91, "div");
		builder.AddAttribute(92, "class", "col-12 col-lg-6");
		builder.AddAttribute(93, CssScope);
		builder.OpenElement(94, "div");
		builder.AddAttribute(95, "class", "form-grid pt-0");
		builder.AddAttribute(96, CssScope);
		builder.OpenElement(97, "div");
		builder.AddAttribute(98, "class", "form-item");
		builder.AddAttribute(99, CssScope);
		builder.OpenComponent<UiBase.Input>(100);
		builder.AddComponentParameter(101, "ClassName", "label");
		builder.AddComponentParameter(102, "TestId", "given-names-input");
		builder.AddComponentParameter(103, "Type", "text");
		builder.AddComponentParameter(104, "Value", GivenNames);
		// Pressing Enter in any account field runs the same save as the button; the string the
		// input passes along is ignored.
		builder.AddComponentParameter(105, "OnPressedEnter", EventCallback.Factory.Create<string>(this, SaveMyAccountChangesAsync));
		builder.AddComponentParameter(106, "OnChange", EventCallback.Factory.Create<string>(this, HandleGivenNamesInput));
		builder.AddComponentParameter(107, "Label", "Given Names (optional)");
		builder.AddComponentParameter(108, "Id", "given-names");
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(109, "\n\t\t\t\t\t\t");
		builder.OpenElement(110, "div");
		builder.AddAttribute(111, "class", "form-item");
		builder.AddAttribute(112, CssScope);
		builder.OpenComponent<UiBase.Input>(113);
		builder.AddComponentParameter(114, "TestId", "last-name-input");
		builder.AddComponentParameter(115, "OnPressedEnter", EventCallback.Factory.Create<string>(this, SaveMyAccountChangesAsync));
		builder.AddComponentParameter(116, "ClassName", "label");
		builder.AddComponentParameter(117, "Type", "text");
		builder.AddComponentParameter(118, "Value", LastName);
		builder.AddComponentParameter(119, "OnChange", EventCallback.Factory.Create<string>(this, HandleLastNameInput));
		builder.AddComponentParameter(120, "Label", "Last Name (optional)");
		builder.AddComponentParameter(121, "Id", "last-name");
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(122, "\n\t\t\t\t\t\t");
		builder.OpenElement(123, "div");
		builder.AddAttribute(124, "class", "form-item option");
		builder.AddAttribute(125, CssScope);
		builder.OpenComponent<UiBase.Input>(126);
		builder.AddComponentParameter(127, "TestId", "email-input");
		builder.AddComponentParameter(128, "OnPressedEnter", EventCallback.Factory.Create<string>(this, SaveMyAccountChangesAsync));
		builder.AddComponentParameter(129, "ClassName", "label");
		builder.AddComponentParameter(130, "Type", "email");
		// This input has no OnChange, so typed text is never stored and the account save never
		// sends an email.
		builder.AddComponentParameter(131, "Value", Email);
		builder.AddComponentParameter(132, "Label", "Email");
		builder.AddComponentParameter(133, "Id", "email");
		builder.AddComponentParameter(134, "IsVerified", IsEmailVerified);
		builder.AddComponentParameter(135, "FormState", EmailField);
		builder.CloseComponent();
		// The Verify button appears only while the email is unverified; it opens the sign dialog
		// at its email step.
		if (!IsEmailVerified)
		{
			builder.OpenComponent<UiBase.Button>(136);
			builder.AddComponentParameter(137, "TestId", "verify-email-button");
			builder.AddComponentParameter(138, "ClassName", "no-border");
			builder.AddComponentParameter(139, "Text", "Verify");
			builder.AddComponentParameter(140, "OnClick", EventCallback.Factory.Create(this, OpenVerifyStepModal));
			builder.CloseComponent();
		}
		builder.CloseElement();
		builder.AddMarkupContent(141, "\n\t\t\t\t\t\t");
		builder.OpenElement(142, "div");
		builder.AddAttribute(143, "class", "form-item option");
		builder.AddAttribute(144, CssScope);
		builder.OpenComponent<UiBase.Input>(145);
		builder.AddComponentParameter(146, "OnPressedEnter", EventCallback.Factory.Create<string>(this, SaveMyAccountChangesAsync));
		builder.AddComponentParameter(147, "TestId", "locked-password-input");
		builder.AddComponentParameter(148, "ClassName", "label");
		builder.AddComponentParameter(149, "Type", "password");
		// The password box always shows the same literal text rather than the user's password;
		// passwords change only through the change-password dialog.
		builder.AddComponentParameter(150, "Value", "Password_123");
		builder.AddComponentParameter(151, "Label", "Password");
		builder.AddComponentParameter(152, "Id", "password");
		builder.CloseComponent();
		builder.AddMarkupContent(153, "\n\t\t\t\t\t\t\t");
		builder.OpenComponent<UiBase.Button>(154);
		builder.AddComponentParameter(155, "TestId", "change-password-button");
		builder.AddComponentParameter(156, "ClassName", "no-border");
		builder.AddComponentParameter(157, "Text", "Change");
		builder.AddComponentParameter(158, "OnClick", EventCallback.Factory.Create(this, HandleChangePasswordClickAsync));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(159, "\n\t\t\t\t\t");
		builder.OpenComponent<UiBase.Button>(160);
		builder.AddComponentParameter(161, "TestId", "my-account-save-changes-button");
		builder.AddComponentParameter(162, "ClassName", IsMyAccountSaved ? "green m-0" : "dark m-0");
		// Only the given and last names count for this button; email and password are not part of
		// the account save.
		builder.AddComponentParameter(163, "IsDisabled", !IsGivenNamesChanged && !IsLastNameChanged);
		builder.AddComponentParameter(164, "Text", IsMyAccountSaved ? "Changes saved" : "Save changes");
		builder.AddComponentParameter(165, "OnClick", EventCallback.Factory.Create(this, SaveMyAccountChangesAsync));
		builder.AddComponentParameter(166, "IsBusy", IsSaveAccountBusy);
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(167, "\n\t\t\t\t");
		builder.OpenElement(168, "div");
		builder.AddAttribute(169, "class", "col-12 col-lg-6");
		builder.AddAttribute(170, CssScope);
		builder.OpenElement(171, "div");
		builder.AddAttribute(172, "class", "verify-bo pb-0");
		builder.AddAttribute(173, CssScope);
		// Phone verification lives entirely inside VerifyPhoneBox, which gets no parameters from
		// this page.
		builder.OpenComponent<VerifyPhoneBox>(174);
		builder.CloseComponent();
		builder.OpenComponent<UiBase.Button>(359);
		builder.AddComponentParameter(360, "TestId", "verify-id-button");
		builder.AddComponentParameter(361, "ClassName", "dark m-0");
		// The approval status is read from the user at each render; once approved, the button
		// reads ID verified and is disabled.
		builder.AddComponentParameter(362, "Text", UserService.User.IdvApprovalStatus == Shared.Enums.IDVApprovalStatus.Approved ? "ID verified" : "Verify ID");
		builder.AddComponentParameter(363, "IsDisabled", UserService.User.IdvApprovalStatus == Shared.Enums.IDVApprovalStatus.Approved);
		builder.AddComponentParameter(364, "OnClick", EventCallback.Factory.Create(this, HandleAddIDClick));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		// My bidding details
		builder.AddMarkupContent(175, "\n\n\t\t");
		builder.AddMarkupContent(176, "<header class=\"sub-section-head\" b-dgws94xbyq><div class=\"head\" b-dgws94xbyq><h2 b-dgws94xbyq>My <span b-dgws94xbyq>Bidding</span> Details</h2>\n\t\t\t\t<p class=\"pt-0\" b-dgws94xbyq>Manage your bidding details from here</p></div></header>\n\t\t");
		builder.OpenElement(177, "div");
		builder.AddAttribute(178, "class", "profile-wrap p-0");
		builder.AddAttribute(179, CssScope);
		builder.OpenElement(180, "div");
		builder.AddAttribute(181, "class", "form-grid pt-0");
		builder.AddAttribute(182, CssScope);
		builder.OpenElement(183, "div");
		builder.AddAttribute(184, "class", "row gap-3 gap-sm-0");
		builder.AddAttribute(185, CssScope);
		builder.OpenElement(186, "div");
		builder.AddAttribute(187, "class", "col-12 col-md-8 col-lg-6");
		builder.AddAttribute(188, CssScope);
		builder.OpenElement(189, "div");
		builder.AddAttribute(190, "class", "form-item");
		builder.AddAttribute(191, CssScope);
		builder.OpenComponent<UiBase.Input>(192);
		builder.AddComponentParameter(193, "TestId", "address-input");
		builder.AddComponentParameter(194, "ClassName", "label");
		builder.AddComponentParameter(195, "OnPressedEnter", EventCallback.Factory.Create<string>(this, SaveMyBiddingDetailsChangesAsync));
		builder.AddComponentParameter(196, "Type", "text");
		builder.AddComponentParameter(197, "Value", Address.Line1);
		builder.AddComponentParameter(198, "OnChange", EventCallback.Factory.Create<string>(this, HandleAddressInput));
		builder.AddComponentParameter(199, "Label", "Address");
		builder.AddComponentParameter(200, "Id", "address");
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(201, "\n\t                ");
		builder.OpenElement(202, "div");
		builder.AddAttribute(203, "class", "col-12 col-md-4");
		builder.AddAttribute(204, CssScope);
		builder.OpenElement(205, "div");
		builder.AddAttribute(206, "class", "form-item");
		builder.AddAttribute(207, CssScope);
		builder.OpenComponent<UiBase.Input>(208);
		builder.AddComponentParameter(209, "TestId", "city-input");
		builder.AddComponentParameter(210, "ClassName", "label");
		builder.AddComponentParameter(211, "OnPressedEnter", EventCallback.Factory.Create<string>(this, SaveMyBiddingDetailsChangesAsync));
		builder.AddComponentParameter(212, "Type", "text");
		builder.AddComponentParameter(213, "Value", Address.CityName);
		builder.AddComponentParameter(214, "OnChange", EventCallback.Factory.Create<string>(this, HandleCityInput));
		builder.AddComponentParameter(215, "Label", "City");
		builder.AddComponentParameter(216, "Id", "city");
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(217, "\n\t            ");
		builder.OpenElement(218, "div");
		builder.AddAttribute(219, "class", "row gap-3 gap-sm-0");
		builder.AddAttribute(220, CssScope);
		builder.OpenElement(221, "div");
		builder.AddAttribute(222, "class", "col-12 col-md-8 col-lg-6");
		builder.AddAttribute(223, CssScope);
		builder.OpenElement(224, "div");
		builder.AddAttribute(225, "class", "row gap-3 gap-sm-0");
		builder.AddAttribute(226, CssScope);
		builder.OpenElement(227, "div");
		builder.AddAttribute(228, "class", "col-12 col-md-7");
		builder.AddAttribute(229, CssScope);
		builder.OpenElement(230, "div");
		builder.AddAttribute(231, "class", "form-item");
		builder.AddAttribute(232, CssScope);
		builder.OpenElement(233, "div");
		builder.AddAttribute(234, "class", "input-wrapper label");
		builder.AddAttribute(235, CssScope);
		builder.AddMarkupContent(236, "<label b-dgws94xbyq>Country</label>\n\t                                    ");
		builder.OpenComponent<CountrySelector>(237);
		builder.AddComponentParameter(238, "TestId", "country-select-dropdown");
		// Looks up the selector's CountryData by the address country code. When no entry matches,
		// the selector gets a new United Arab Emirates entry instead, while Address.CountryCode
		// itself stays unchanged until the user picks a country.
		builder.AddComponentParameter(239, "Value",
			CountryData.countryDataList.FirstOrDefault(x => x.CountryCode == Address.CountryCode)
			?? new CountryData(CountryCode.unitedArabEmirates, "+971", "United Arab Emirates"));
		builder.AddComponentParameter(240, "OnChange", EventCallback.Factory.Create<CountryData>(this, HandleCountrySelect));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(241, "\n\t                        ");
		builder.OpenElement(242, "div");
		builder.AddAttribute(243, "class", "col-12 col-md-5");
		builder.AddAttribute(244, CssScope);
		builder.OpenElement(245, "div");
		builder.AddAttribute(246, "class", "form-item");
		builder.AddAttribute(247, CssScope);
		builder.OpenComponent<UiBase.Input>(248);
		builder.AddComponentParameter(249, "ClassName", "label no-icon");
		builder.AddComponentParameter(250, "Label", "State / Province");
		builder.AddComponentParameter(251, "Id", "regioin");
		builder.AddComponentParameter(252, "TestId", "state-input");
		builder.AddComponentParameter(253, "Type", "text");
		builder.AddComponentParameter(254, "Value", Address.StateName);
		builder.AddComponentParameter(255, "OnPressedEnter", EventCallback.Factory.Create<string>(this, SaveMyBiddingDetailsChangesAsync));
		builder.AddComponentParameter(256, "OnChange", EventCallback.Factory.Create<string>(this, HandleStateInput));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(257, "\n\t                ");
		builder.OpenElement(258, "div");
		builder.AddAttribute(259, "class", "col-12 col-md-4");
		builder.AddAttribute(260, CssScope);
		builder.OpenElement(261, "div");
		builder.AddAttribute(262, "class", "form-item");
		builder.AddAttribute(263, CssScope);
		builder.OpenComponent<UiBase.Input>(264);
		builder.AddComponentParameter(265, "ClassName", "label no-icon w-auto");
		builder.AddComponentParameter(266, "Label", "Postal / Zip code");
		builder.AddComponentParameter(267, "Id", "postal");
		builder.AddComponentParameter(268, "TestId", "postal-input");
		builder.AddComponentParameter(269, "Type", "text");
		builder.AddComponentParameter(270, "Value", Address.PostalCode);
		builder.AddComponentParameter(271, "OnPressedEnter", EventCallback.Factory.Create<string>(this, SaveMyBiddingDetailsChangesAsync));
		builder.AddComponentParameter(272, "OnChange", EventCallback.Factory.Create<string>(this, HandleZipCodeInput));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(273, "\n\t\t\t");
		builder.OpenComponent<UiBase.Button>(274);
		builder.AddComponentParameter(275, "ClassName", IsBiddingDetailsSaved ? "green m-0" : "dark m-0");
		builder.AddComponentParameter(276, "TestId", "my-bidding-details-save-changes-button");
		// Any one of the five address flags enables the bidding save.
		builder.AddComponentParameter(277, "IsDisabled", !IsAddressChanged && !IsCityChanged && !IsCountryChanged && !IsStateNameChanged && !IsPostalCodeChanged);
		builder.AddComponentParameter(278, "Text", IsBiddingDetailsSaved ? "Changes saved" : "Save changes");
		builder.AddComponentParameter(279, "OnClick", EventCallback.Factory.Create(this, SaveMyBiddingDetailsChangesAsync));
		builder.AddComponentParameter(280, "IsBusy", IsSaveBiddingDetailsBusy);
		builder.CloseComponent();
		builder.CloseElement();

		// Bidding source
		builder.AddMarkupContent(281, "\n\n\t\t");
		builder.AddMarkupContent(282, "<header class=\"sub-section-head\" b-dgws94xbyq><div class=\"head\" b-dgws94xbyq><h2 b-dgws94xbyq><span b-dgws94xbyq>Bidding</span> Source</h2>\n        \t\t<p class=\"pt-0\" b-dgws94xbyq>Manage your payment methods from here</p></div></header>\n\t\t");
		builder.OpenElement(283, "div");
		builder.AddAttribute(284, "class", "profile-wrap p-0");
		builder.AddAttribute(285, CssScope);
		builder.OpenElement(286, "div");
		builder.AddAttribute(287, "class", "row");
		builder.AddAttribute(288, CssScope);
		builder.OpenElement(289, "div");
		builder.AddAttribute(290, "class", "col-12 d-flex flex-column gap-3");
		builder.AddAttribute(291, CssScope);
		builder.OpenElement(292, "div");
		builder.AddAttribute(293, "class", "tips grey gap-4");
		builder.AddAttribute(294, CssScope);
		// With no cards, a notice, the add-card button and the security note are shown; with
		// cards, the list and an add-another button appear instead. The same count check appears
		// three times, so both layouts depend only on Cards.Count.
		if (Cards.Count == 0)
		{
			builder.OpenComponent<UiBase.ImageWithText>(295);
			builder.AddComponentParameter(296, "ClassName", "tip flex-1 mt-0");
			builder.AddComponentParameter(297, "Text", "No payment source was found");
			builder.AddComponentParameter(298, "SubText", "We require a valid credit card on file before you can bid. ");
			builder.CloseComponent();
		}
		else
		{
			foreach (var paymentCard in Cards)
			{
				// The image path comes from the lower-cased brand: for example, Visa becomes
				// Assets/Icons/Cards/visa.svg, while any brand outside the four listed keeps the
				// generic card-w.svg.
				var cardImage = "Assets/Icons/Cards/card-w.svg";
				var brand = paymentCard.Brand.ToLower();
				if (brand is "visa" or "mastercard" or "amex" or "discover")
				{
					cardImage = "Assets/Icons/Cards/" + brand + ".svg";
				}

				builder.OpenComponent<CardItem>(299);
				builder.AddComponentParameter(300, "Image", cardImage);
				builder.AddComponentParameter(301, "TestId", "card-item");
				// The expiry text is the month and year joined by a slash, in whatever form the
				// DTO holds them.
				builder.AddComponentParameter(302, "Date", $"{paymentCard.ExpirationMonth}/{paymentCard.ExpirationYear}");
				builder.AddComponentParameter(303, "Num", paymentCard.LastFourDigits);
				builder.AddComponentParameter(304, "IsDefault", paymentCard.IsDefault);
				builder.AddComponentParameter(305, "IsOptions", !paymentCard.IsDefault);
				// The foreach variable is a fresh variable on each pass, so each lambda captures
				// its own card, and the dialog opened from a card item acts on that card.
				builder.AddComponentParameter(306, "OnRemoveClick", EventCallback.Factory.Create(this, () => HandleRemoveCardClickAsync(paymentCard)));
				builder.AddComponentParameter(307, "OnMakeDefaultClick", EventCallback.Factory.Create(this, () => HandleMakeCardDefaultClickAsync(paymentCard)));
				builder.CloseComponent();
			}
		}
		if (Cards.Count == 0)
		{
			builder.OpenComponent<UiBase.Button>(308);
			builder.AddComponentParameter(309, "TestId", "add-card-button");
			builder.AddComponentParameter(310, "ClassName", "dark ml-0");
			builder.AddComponentParameter(311, "Text", "Add card & start bidding");
			builder.AddComponentParameter(312, "OnClick", EventCallback.Factory.Create(this, HandleAddPaymentCardClick));
			builder.CloseComponent();
			builder.AddMarkupContent(313, "\n\t\t\t\t\t\t\t");
			builder.OpenElement(314, "div");
			builder.AddAttribute(315, "class", "stripe");
			builder.AddAttribute(316, CssScope);
			builder.OpenComponent<UiBase.ImageWithText>(317);
			builder.AddComponentParameter(318, "ClassName", "simple pb-0 pt-0");
			builder.AddComponentParameter(319, "Image", "/Assets/Icons/shield-tick.svg");
			builder.AddComponentParameter(320, "Text", "Payments are secured");
			builder.CloseComponent();
			builder.CloseElement();
		}
		if (Cards.Count > 0)
		{
			builder.OpenElement(321, "div");
			builder.AddAttribute(322, "class", "add-more-payments");
			builder.AddAttribute(323, CssScope);
			builder.OpenElement(324, "div");
			builder.AddAttribute(325, "class", "stripe mt-1");
			builder.AddAttribute(326, CssScope);
			builder.OpenComponent<UiBase.ImageWithText>(327);
			builder.AddComponentParameter(328, "ClassName", "simple pb-0 pt-0");
			builder.AddComponentParameter(329, "Image", "/Assets/Icons/shield-tick.svg");
			builder.AddComponentParameter(330, "Text", "Payments are secured");
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(331, "\n\t\t                        ");
			builder.OpenComponent<UiBase.Button>(332);
			builder.AddComponentParameter(333, "TestId", "add-bidding-source");
			builder.AddComponentParameter(334, "ClassName", "dark ml-0");
			builder.AddComponentParameter(335, "Text", "Add another bidding source");
			builder.AddComponentParameter(336, "OnClick", EventCallback.Factory.Create(this, HandleAddPaymentCardClick));
			builder.CloseComponent();
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(337, "\n\n\t\t\t\t");
		builder.OpenComponent<UiBase.ImageWithText>(338);
		builder.AddComponentParameter(339, "ClassName", "tip yellow");
		builder.AddComponentParameter(340, "Image", "/Assets/Icons/info-circle.svg");
		builder.AddComponentParameter(341, "Text", "Winning bidders pay a 5% buyer's fee on top of the winning amount.");
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		// Dialogs
		builder.OpenComponent<SignDialog>(342);
		// Reference captures run when the dialogs are created and fill the fields the click
		// handlers use; all six dialogs render after every block, and only when a user exists.
		builder.AddComponentReferenceCapture(343, value => _signDialog = (SignDialog)value);
		builder.CloseComponent();
		builder.AddMarkupContent(344, "\n    ");
		builder.OpenComponent<AddCardDialog>(345);
		builder.AddComponentReferenceCapture(346, value => _addCardDialog = (AddCardDialog)value);
		builder.CloseComponent();
		builder.AddMarkupContent(347, "\n    ");
		builder.OpenComponent<AddIDDialog>(348);
		builder.AddComponentReferenceCapture(349, value => _addIDDialog = (AddIDDialog)value);
		builder.CloseComponent();
		builder.AddMarkupContent(350, "\n    ");
		builder.OpenComponent<ChangePasswordDialog>(351);
		builder.AddComponentReferenceCapture(352, value => _changePasswordDialog = (ChangePasswordDialog)value);
		builder.CloseComponent();
		builder.AddMarkupContent(353, "\n    ");
		builder.OpenComponent<MakeCardDefaultDialog>(354);
		builder.AddComponentReferenceCapture(355, value => _makeCardDefaultDialog = (MakeCardDefaultDialog)value);
		builder.CloseComponent();
		builder.AddMarkupContent(356, "\n    ");
		builder.OpenComponent<RemoveCardDialog>(357);
		builder.AddComponentReferenceCapture(358, value => _removeCardDialog = (RemoveCardDialog)value);
		builder.CloseComponent();
	}

	#endregion

	#region Initialized

	/// <summary>
	/// If a user is already known, fills the form and starts loading cards without awaiting; the
	/// card load re-renders on its own when it finishes. The event subscriptions happen in both
	/// cases, so a page opened before sign-in fills itself once the user arrives.
	/// </summary>
	protected override void OnInitialized()
	{
		if (UserService.User != null)
		{
			LoadUserInfo();
			LoadPaymentCardsAsync().AndForget();
			StateHasChanged();
		}

		// Dispose removes these same two handlers; keep the two lists in step when adding or
		// removing a subscription.
		UserService.OnUserChanged += HandleUserChanged;
		UserService.OnUpdate += HandleUserUpdate;
	}


	/// <summary>
	/// Reloads the form from UserService.User after an update event, overwriting any edits in
	/// progress and resetting the Initial snapshot to the stored values.
	/// </summary>
	private void HandleUserUpdate()
	{
		LoadUserInfo();
		StateHasChanged();
	}

	/// <summary>
	/// Removes exactly the two handlers added in OnInitialized.
	/// </summary>
	public void Dispose()
	{
		UserService.OnUserChanged -= HandleUserChanged;
		UserService.OnUpdate -= HandleUserUpdate;
	}

	/// <summary>
	/// On a user switch, reloads the form and the cards when a user exists; it re-renders either
	/// way, so a sign-out hides the page body.
	/// </summary>
	private void HandleUserChanged()
	{
		if (	UserService.User != null)
		{
			LoadUserInfo();
			LoadPaymentCardsAsync().AndForget();
		}

		StateHasChanged();
	}

	#endregion

	#region My Profile

	/// <summary>
	/// Copies the user's fields into the editable values, then snapshots them into the Initial
	/// fields; each text field falls back to an empty string when the user is absent. Address is
	/// taken by reference, while InitialAddress gets its own AddressDto built from the five address
	/// fields. Later edits to Address therefore leave the snapshot intact, and the handlers can
	/// detect a return to the original value.
	/// </summary>
	private void LoadUserInfo()
	{
		OldProfilePhoto = UserService.User?.ProfilePhoto ?? "";
		ProfilePhoto = UserService.User?.ProfilePhoto ?? "";
		Email = UserService.User?.Email ?? "";
		Username = UserService.User?.Username ?? "";
		Bio = UserService.User?.Bio ?? "";
		IsEmailVerified = UserService.User?.IsEmailAddressVerified ?? false;
		IsPhoneNumberVerified = UserService.User?.IsPhoneNumberVerified ?? false;
		// A verified email is shown in the disabled state.
		EmailField = IsEmailVerified ? FormState.Disabled : FormState.Normal;
		GivenNames = UserService.User?.GivenNames ?? "";
		LastName = UserService.User?.LastName ?? "";
		Address = UserService.User?.Address;
		
		InitialEmail = Email;
		InitialUsername = Username;
		InitialBio = Bio;
		InitialGivenNames = GivenNames;
		InitialLastName = LastName;
		InitialAddress = Address;
		InitialAddress = new AddressDto
		{
			Line1 = Address.Line1,
			CityName = Address.CityName,
			CountryCode = Address.CountryCode,
			StateName = Address.StateName,
			PostalCode = Address.PostalCode
		};
	}
	
	/// <summary>
	/// The value CancelDeletion restores the stored photo, clears the pending change and calls
	/// StateHasChanged itself before returning. Any other value becomes the pending photo: a
	/// non-blank one is previewed, while a blank one still sets the changed flag, so the preview
	/// falls back to the stored photo but the save sends an empty ProfilePhoto.
	/// </summary>
	private void HandleProfilePhotoChange(string value)
	{
		if (value == "CancelDeletion")
		{
			NewProfilePhoto = "";
			IsProfilePhotoChanged = false;
			ProfilePhoto = UserService.User?.ProfilePhoto ?? "";
			StateHasChanged();
			return;
		}

		NewProfilePhoto = value;
		if (!string.IsNullOrWhiteSpace(NewProfilePhoto))
		{
			ProfilePhoto = NewProfilePhoto;
		}
		else
		{
			ProfilePhoto = UserService.User?.ProfilePhoto ?? "";
		}
		IsMyProfileSaved = false;
		IsProfilePhotoChanged = true;
	}
	
	/// <summary>
	/// Stores the edit and clears the error state. Typing back to the loaded name clears
	/// IsUsernameChanged. Both paths clear the saved look and the already-taken flag, so the next
	/// unavailable response only marks the field red again.
	/// </summary>
	private void HandleUsernameChange(string value)
	{
		Username = value;
		UsernameField = FormState.Normal;
		if (Username == InitialUsername)
		{
			IsUsernameChanged = false;
			IsMyProfileSaved = false;
			IsUsernameTakenAlreadyDisplayed = false;
			return;
		}

		IsUsernameChanged = true;
		IsMyProfileSaved = false;
		IsUsernameTakenAlreadyDisplayed = false;
	}
	
	private void HandleLockChange(bool value)
	{
		IsLocked = value;
	}
	
	private void UserService_OnChangeUsername()
	{
		Username = UserService.User?.Username ?? "";
		StateHasChanged();
	}
	
	/// <summary>
	/// The bio counts as changed only while it differs from the loaded text, and any keystroke
	/// clears the saved look of the profile button.
	/// </summary>
	private void HandleUserBioInput(string value)
	{
		Bio = value;
		if (Bio == InitialBio)
		{
			IsBioChanged = false;
			IsMyProfileSaved = false;
			return;
		}

		IsBioChanged = true;
		IsMyProfileSaved = false;
	}
	
	/// <summary>
	/// Sends only the changed profile fields in one UserDto. Validation runs before the busy flag
	/// is set: a changed username shorter than six characters, such as abc12 with five, adds an
	/// error alert and sends nothing. An unavailable-username result marks the field and returns
	/// with every changed flag kept, so the user can edit and retry. Only after a successful update
	/// is the stored photo refreshed and the flags cleared.
	/// </summary>
	private async Task SaveMyProfileChangesAsync()
	{
		if (!IsProfilePhotoChanged && !IsUsernameChanged && !IsBioChanged)
		{
			return;
		}

		UserDto request = new UserDto();
		if (IsProfilePhotoChanged)
		{
			// A blank pending photo is sent as an empty string rather than being left unset.
			request.ProfilePhoto = string.IsNullOrWhiteSpace(NewProfilePhoto) ? "" : NewProfilePhoto;
		}
		if (IsUsernameChanged)
		{
			if (Username.Length < 6)
			{
				AlertService.Add(AlertType.Error, "Username should be at least 6 characters.");
				return;
			}
			request.Username = Username;
		}
		if (IsBioChanged)
		{
			request.Bio = Bio;
		}
		
		// The busy flag is set before the awaited call, so the render that happens when the
		// handler first yields shows the busy button.
		IsSaveProfileBusy = true;
		var updateResult = await UserService.UpdateUserProfileAsync(request);
		IsSaveProfileBusy = false;

		// The first unavailable result for an edit only turns the field red; the alert is added on
		// a repeat, because IsUsernameTakenAlreadyDisplayed is set only after this check.
		if (updateResult.Exception is Shared.Exceptions.UsernameNotAvailableException)
		{
			UsernameField = FormState.Error;
			if (IsUsernameTakenAlreadyDisplayed)
			{
				AlertService.Add(AlertType.Error, "Username is already taken. Please enter another one.");
			}
			IsUsernameTakenAlreadyDisplayed = true;
			StateHasChanged();
			return;
		}

		// Any other failure leaves all edits and changed flags as they are, so the same save can
		// be retried.
		if (updateResult.Exception != null)
		{
			AlertService.Add(AlertType.Error, "Something went wrong. Please try again later.");
			StateHasChanged();
			return;
		}

		// The photo refresh runs only when the photo was part of the request and the update
		// succeeded.
		if (IsProfilePhotoChanged)
		{
			await UserService.UpdateProfilePhotoAsync();

			OldProfilePhoto = ProfilePhoto;
			IsProfilePhotoChanged = false;
		}

		if (IsUsernameChanged)
		{
			IsUsernameChanged = false;
		}

		if (IsBioChanged)
		{
			IsBioChanged = false;
		}

		// Relocks the username input and flips the saved flag; the input handlers reset that flag
		// to false on each edit, so after an edit it becomes true here.
		IsLocked = true;
		IsMyProfileSaved = !IsMyProfileSaved;
		AlertService.Add(AlertType.Success, "Your changes have been saved successfully.");
		StateHasChanged();
	}

	#endregion

	#region My Account

	/// <summary>
	/// Same change-tracking pattern as the bio, for the given names; any edit clears the account
	/// button's saved look.
	/// </summary>
	private void HandleGivenNamesInput(string value)
	{
		GivenNames = value;
		if (GivenNames == InitialGivenNames)
		{
			IsGivenNamesChanged = false;
			IsMyAccountSaved = false;
			return;
		}

		IsGivenNamesChanged = true;
		IsMyAccountSaved = false;
	}

	/// <summary>
	/// Tracks the last name against its loaded value, as the given-names handler does.
	/// </summary>
	private void HandleLastNameInput(string value)
	{
		LastName = value;
		if (LastName == InitialLastName)
		{
			IsLastNameChanged = false;
			IsMyAccountSaved = false;
			return;
		}

		IsLastNameChanged = true;
		IsMyAccountSaved = false;
	}

	/// <summary>
	/// Sends only the changed name fields, and a failure leaves edits and flags as they are. Enter
	/// in the email or password inputs also lands here, where it returns at once unless a name has
	/// changed.
	/// </summary>
	private async Task SaveMyAccountChangesAsync()
	{
		if (!IsGivenNamesChanged && !IsLastNameChanged)
		{
			return;
		}

		UserDto request = new UserDto();
		if (IsGivenNamesChanged)
		{
			request.GivenNames = GivenNames;
		}
		if (IsLastNameChanged)
		{
			request.LastName = LastName;
		}

		IsSaveAccountBusy = true;
		var updateResult = await UserService.UpdateUserProfileAsync(request);
		IsSaveAccountBusy = false;

		if (updateResult.Exception != null)
		{
			AlertService.Add(AlertType.Error, "Something went wrong. Please try again later.");
			StateHasChanged();
			return;
		}

		if (IsGivenNamesChanged)
		{
			IsGivenNamesChanged = false;
		}
		if (IsLastNameChanged)
		{
			IsLastNameChanged = false;
		}

		// Flips the account saved flag, which the name handlers reset to false on each edit.
		IsMyAccountSaved = !IsMyAccountSaved;
		AlertService.Add(AlertType.Success, "Your changes have been saved successfully.");
		StateHasChanged();
	}

	#endregion

	#region My Bidding Details

	/// <summary>
	/// Writes straight into Address, which is the user's own AddressDto, so the change is visible
	/// on UserService.User before any save; the changed flag is computed against the separate
	/// InitialAddress copy.
	/// </summary>
	private void HandleAddressInput(string value)
	{
		Address.Line1 = value;
		if (Address.Line1 == InitialAddress.Line1)
		{
			IsAddressChanged = false;
			IsBiddingDetailsSaved = false;
			return;
		}

		IsAddressChanged = true;
		IsBiddingDetailsSaved = false;
	}

	/// <summary>
	/// Same in-place edit and comparison as the address line, for the city.
	/// </summary>
	private void HandleCityInput(string value)
	{
		Address.CityName = value;
		if (Address.CityName == InitialAddress.CityName)
		{
			IsCityChanged = false;
			IsBiddingDetailsSaved = false;
			return;
		}

		IsCityChanged = true;
		IsBiddingDetailsSaved = false;
	}

	/// <summary>
	/// Stores the picked country code and compares it with the loaded one; picking the original
	/// country again clears IsCountryChanged.
	/// </summary>
	private void HandleCountrySelect(CountryData country)
	{
		Address.CountryCode = country.CountryCode;
		if (Address.CountryCode == InitialAddress.CountryCode)
		{
			IsCountryChanged = false;
			IsBiddingDetailsSaved = false;
			return;
		}

		IsCountryChanged = true;
		IsBiddingDetailsSaved = false;
	}


	/// <summary>
	/// Same in-place edit and comparison as the address line, for the state name.
	/// </summary>
	private void HandleStateInput(string value)
	{
		Address.StateName = value;
		if (Address.StateName == InitialAddress.StateName)
		{
			IsStateNameChanged = false;
			IsBiddingDetailsSaved = false;
			return;
		}

		IsStateNameChanged = true;
		IsBiddingDetailsSaved = false;
	}

	/// <summary>
	/// Same in-place edit and comparison as the address line, for the postal code.
	/// </summary>
	private void HandleZipCodeInput(string value)
	{
		Address.PostalCode = value;
		if (Address.PostalCode == InitialAddress.PostalCode)
		{
			IsPostalCodeChanged = false;
			IsBiddingDetailsSaved = false;
			return;
		}

		IsPostalCodeChanged = true;
		IsBiddingDetailsSaved = false;
	}

	private void HandleIdPhotosChange(List<string> values)
	{
		IdPhotos = values;
		StateHasChanged();
	}
	
	/// <summary>
	/// Saves the whole address, not just its changed parts, once any of the five flags is set. For
	/// the United States, a blank state name (including one made only of spaces) is rejected with
	/// an alert before anything is sent. The request carries a new AddressDto with the five current
	/// values; on success the flags clear and the user's Address is set to this page's Address
	/// object.
	/// </summary>
	private async Task SaveMyBiddingDetailsChangesAsync()
	{
		if (!IsAddressChanged && !IsCityChanged && !IsCountryChanged && !IsStateNameChanged && !IsPostalCodeChanged)
		{
			return;
		}

		if (Address.CountryCode == CountryCode.unitedStatesOfAmerica && string.IsNullOrWhiteSpace(Address.StateName))
		{
			AlertService.Add(AlertType.Error, "Please enter a valid state name.");
			return;
		}

		UserDto request = new UserDto
		{
			Address = new AddressDto
			{
				CountryCode = Address.CountryCode,
				Line1 = Address.Line1,
				CityName = Address.CityName,
				StateName = Address.StateName,
				PostalCode = Address.PostalCode,
			}
		};

		IsSaveBiddingDetailsBusy = true;
		var updateResult = await UserService.UpdateUserProfileAsync(request);
		IsSaveBiddingDetailsBusy = false;

		if (updateResult.Exception != null)
		{
			AlertService.Add(AlertType.Error, "Something went wrong. Please try again later.");
			StateHasChanged();
			return;
		}

		if (IsAddressChanged)
		{
			IsAddressChanged = false;
		}

		if (IsCityChanged)
		{
			IsCityChanged = false;
		}

		if (IsCountryChanged)
		{
			IsCountryChanged = false;
		}

		if (IsStateNameChanged)
		{
			IsStateNameChanged = false;
		}

		if (IsPostalCodeChanged)
		{
			IsPostalCodeChanged = false;
		}

		IsBiddingDetailsSaved = !IsBiddingDetailsSaved;
		// Assigns the page's Address back onto the user, the same object LoadUserInfo took from
		// there by reference.
		UserService.User.Address = Address;
		
		AlertService.Add(AlertType.Success, "Your changes have been saved successfully.");
		StateHasChanged();
	}

	#endregion

	#region Verify Banner

	/// <summary>
	/// Opens the sign dialog at its email verification step; InitialStep has to be set before
	/// ShowAsync so the dialog opens on that step. A null Email gets an error alert instead.
	/// </summary>
	private async Task OpenVerifyStepModal()
	{
		if (Email == null)
		{
			AlertService.Add(AlertType.Error, "There is no email");
			return;
		}
		
		_signDialog.InitialStep = SignDialogStep.VerifyEmail;
		await _signDialog.ShowAsync();
	}
	
	#endregion

	#region Cards

	/// <summary>
	/// Empties the list first, so the no-card layout shows while the request is outstanding, and a
	/// missing Value is treated as no cards. It re-renders itself because OnInitialized and
	/// HandleUserChanged start it without awaiting.
	/// </summary>
	private async Task LoadPaymentCardsAsync()
	{
		Cards = [];
		var paymentCardResult = await CardService.GetCardsAsync();
		Cards = paymentCardResult.Value ?? [];
		StateHasChanged();
	}
	
	/// <summary>
	/// Reloads the cards only when the add-card dialog reports success; a cancelled dialog changes
	/// nothing.
	/// </summary>
	private async Task HandleAddPaymentCardClick()
	{
		var success = await _addCardDialog.ShowAsync();
		if (!success)
		{
			return;
		}

		await LoadPaymentCardsAsync();
	}

	/// <summary>
	/// The card is handed to the dialog before ShowAsync; on success the whole list is reloaded so
	/// the new default appears.
	/// </summary>
	private async Task HandleMakeCardDefaultClickAsync(PaymentCardDto paymentCardDto)
	{
		_makeCardDefaultDialog.PaymentCardDto = paymentCardDto;
		var success = await _makeCardDefaultDialog.ShowAsync();
		if (!success)
		{
			return;
		}

		await LoadPaymentCardsAsync();
	}

	/// <summary>
	/// Same flow as making a card default, for removing a card.
	/// </summary>
	private async Task HandleRemoveCardClickAsync(PaymentCardDto paymentCardDto)
	{
		_removeCardDialog.PaymentCardDto = paymentCardDto;
		var success = await _removeCardDialog.ShowAsync();
		if (!success)
		{
			return;
		}

		await LoadPaymentCardsAsync();
	}

	#endregion

	#region Verify ID

	/// <summary>
	/// Re-renders after the ID dialog closes, so the ID button picks up the user's current approval
	/// status.
	/// </summary>
	private async Task HandleAddIDClick()
	{
		await _addIDDialog.ShowAsync();
		StateHasChanged();
	}

	#endregion
	
	/// <summary>
	/// Re-renders once the change-password dialog closes; the page itself keeps no password state.
	/// </summary>
	private async Task HandleChangePasswordClickAsync()
	{
		await _changePasswordDialog.ShowAsync();
		StateHasChanged();
	}

	private async Task HandleKeyPressAsync(InputKeyEventArgs args)
	{
		if (args.Key != "Enter") return;
		await SaveMyProfileChangesAsync();
	}
}
