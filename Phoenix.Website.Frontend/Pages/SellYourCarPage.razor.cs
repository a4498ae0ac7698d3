/*
 * Renders the sell-your-vehicle landing page as a hand-built render tree and runs a short contact
 * inquiry on it. The visitor fills four contact fields tied to Model.Contact. Each change or Enter
 * key re-runs the matching validator, and submitting runs all four, sends the contact through
 * ChatService and keeps the returned key in draftKey. A non-empty key sets IsSubmitInquiry, which
 * swaps the form for a thank-you box whose button goes to /sell with that key. The "Submit your
 * car" button instead goes through StartSubmissionAsync, which gets or creates a draft key from
 * SellYourCarClient and navigates to /sell with the key and a plan in the query string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Enums;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Dtos.SellYourCar;
using Microsoft.JSInterop;
using Phoenix.Base.Shared.Services;

namespace Phoenix.Website.Frontend.Pages;

/// <summary>
/// Routed at /sell-your-vehicle; the markup is produced in BuildRenderTree and its helper
/// fragments, not from a template.
/// </summary>
[Route("/sell-your-vehicle")]
public class SellYourCarPage : ComponentBase, IPageAssemblyMarker
{
	#region Injections

	[Inject]
	private IListingService ListingService { get; set; } = null!;

	[Inject]
	protected SellYourCarClient SellYourCarClient { get; set; } = null!;

	[Inject]
	protected AlertService AlertService { get; set; } = null!;

	[Inject]
	protected NavigationManager NavigationManager { get; set; } = null!;

	[Inject]
	protected ILogger<SellYourCarPage> Logger { get; set; } = null!;

	[Inject]
	private MetaPixelService MetaPixelService { get; set; } = null!;

	[Inject]
	private GoogleAnalyticsService GoogleAnalyticsService { get; set; } = null!;
	
	[Inject]
	protected IRenderingContext RenderingContext { get; set; } = null!;

	[Inject]
	private NavigationManager NavManager { get; set; } = null!;
	
	[Inject]
	private ChatService ChatService { get; set; } = null!;
	
	[Inject]
	private IJSRuntime JSRuntime { get; set; } = null!;
	#endregion

	#region Parameters

	[Parameter]
	public string SwiperClass { get; set; } = "cars-carousel";

	[Parameter]
	public string SwiperName { get; set; } = "slide";

	[Parameter]
	public bool HasNextButton { get; set; } = true;

	[Parameter]
	public bool IsAuctionsItems { get; set; } = true;
	

	#endregion
	
	#region Properties

	/// <summary>
	/// Contact and Phone are created up front so the field expressions and validators can read
	/// Model.Contact.Phone.Number without null checks. Number starts as an empty string, so the
	/// phone check fails until digits are typed, while the country code and "+1" prefix are already
	/// set.
	/// </summary>
	private SubmissionDto Model { get; set; } = new SubmissionDto()
	{
		Contact = new SubmissionContactDto
		{
			Phone = new PhoneNumber
			{
				CountryCode = CountryCode.UnitedStates,
				Prefix = "+1",
				Number = ""
			}
		}
	};

	/// <summary>
	/// Key returned by ChatService.SubmitInquiryAsync. HandleAddVehicleDetails appends it to /sell,
	/// so it only matters after a successful inquiry.
	/// </summary>
	private string draftKey = "";
	
	/// <summary>
	/// Filled by the reference capture in BuildRenderTree, so it stays null until the first render
	/// completes. Only code that runs after that render may call Apply or ValidateAll on it.
	/// </summary>
	private Form form = null!;
	/// <summary>
	/// Captured from the PackageDialog rendered near the end of the page so
	/// HandleContactUsClickAsync can call ShowAsync on it.
	/// </summary>
	private PackageDialog _packageDialog = null!;
	
	/// <summary>
	/// Each validator writes one of these four states, and HandleSubmitInquiryAsync reads all four
	/// to decide whether to send the inquiry.
	/// </summary>
	private FormValidationState firstNameValidationState;
	private FormValidationState lastNameValidationState;
	private FormValidationState phoneValidationState;
	private FormValidationState emailValidationState;

	/// <summary>
	/// Passed to the Submit Inquiry button as IsBusy. It stays true only while the ChatService call
	/// is awaited.
	/// </summary>
	private bool isSubmitting;
	
	private bool IsReadOnly { get; set; }

	private bool IsDisabled { get; set; }

	/// <summary>
	/// Chooses which branch BuildRenderTree draws in the form box: false shows the inquiry form,
	/// true shows the thank-you message and the "Add vehicle details" button.
	/// </summary>
	private bool IsSubmitInquiry { get; set; }

	/// <summary>
	/// Each of these is true only while its handler awaits StartSubmissionAsync, and is reset once
	/// that call returns.
	/// </summary>
	private bool IsStandardBusy { get; set; }
	private bool IsLuxBusy { get; set; }
	private bool IsGetStartedBusy { get; set; }

	#endregion

	#region Layout

	/// <summary>
	/// Blazor diffing needs every sequence number to stay fixed for its place in the code, so
	/// numbers must not be computed or reused. The two branches of the IsSubmitInquiry test use
	/// separate ranges (15 to 19 and 20 to 28), which lets the diff tell one branch from the other.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageTitle>(0);
		// A nested RenderFragment gets its own builder, so its sequence numbers start again at 0.
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
			title.AddContent(0, "Sell Your Exotic, Classic, or Collectible Car with EVTARO Cars")));
		builder.CloseComponent();

		builder.OpenComponent<HeadContent>(2);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderHeadContent);
		builder.CloseComponent();

		builder.OpenElement(4, "section");
		builder.AddAttribute(5, "class", "page-container p-0");

		builder.OpenElement(6, "article");
		builder.AddAttribute(7, "class", "banner");
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "container");
		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "row sell-banner-container");
		builder.AddMarkupContent(12,
			"<div class=\"heading-box col-12 col-md-6 col-lg-7 col-xl-8 pe-md-3 pe-lg-5\">" +
			"<h1 class=\"mb-3\">Harnessing <span>Redline Rosie's</span> Vast Reach</h1>" +
			"<p class=\"mb-4\">With an unrivaled automotive audience of 120 million people,<br class=\"brake\"> we will connect you to buyers all over the world, unlocking the best selling price for your vehicle.</p>" +
			"<p>Let's discover what we can achieve together. <br> Submit your inquiry to get started.</p>" +
			"</div>");
		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "class", "form-box col-12 col-md-6 col-lg-5 col-xl-4");

		// A new visitor sees the inquiry form. After a successful submit, the thank-you branch
		// replaces it, and the Form component leaves the tree.
		if (!IsSubmitInquiry)
		{
			builder.AddMarkupContent(15, "<span class=\"form-heading\">Inquire about selling your vehicle</span>");
			builder.OpenComponent<Form>(16);
			builder.AddComponentParameter(17, "Model", Model);
			builder.AddAttribute(18, "ChildContent", (RenderFragment)RenderInquiryFields);
			// The capture runs when the Form instance is attached, which is why the form field can
			// only be used after a render.
			builder.AddComponentReferenceCapture(19, value => form = (Form)value);
			builder.CloseComponent();
		}
		else
		{
			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", "after-submit-inquiry-container");
			builder.AddMarkupContent(22,
				"<div class=\"successful-box\"><p class=\"text-center\">Thank you for your inquiry. To accelerate your submission, please add vehicle details.</p></div>");
			builder.OpenElement(23, "div");
			builder.AddAttribute(24, "class", "bottom-copy-box");
			builder.OpenComponent<Button>(25);
			builder.AddComponentParameter(26, "ClassName", "gold");
			builder.AddComponentParameter(27, "Text", "Add vehicle details");
			// Creating the callback with this as receiver makes the page re-render after the
			// handler finishes.
			builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create(this, HandleAddVehicleDetails));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
		}

		// These four calls close, from inner to outer, the form-box div, the row div, the
		// container div and the banner article.
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(29, "article");
		builder.AddAttribute(30, "class", "how-works");
		builder.OpenElement(31, "div");
		builder.AddAttribute(32, "class", "container");
		builder.OpenElement(33, "div");
		builder.AddAttribute(34, "class", "row justify-content-around align-items-center");
		// Through its Bootstrap display classes, this heading copy is visible only at the lg
		// breakpoint. The copy at sequence 39 is hidden at lg and visible at every other width, so
		// exactly one heading appears.
		builder.AddMarkupContent(35,
			"<div class=\"col-12 d-none d-lg-block d-xl-none\"><div class=\"head mb-5\">" +
			"<h2 class=\"text-md-center\"><span>How</span> it Works</h2>" +
			"<p class=\"pt-0 mb-3 text-md-center\">Our process is simple, with guidance and expert advice available to you every step of the way.</p>" +
			"</div></div>");
		// The iframe enables the YouTube JS API, which the page script started in OnAfterRender
		// depends on.
		builder.AddMarkupContent(36,
			"<div class=\"col-lg-5\"><div class=\"video-container\">" +
			"<iframe id=\"video-player\" width=\"100%\" height=\"100%\" src=\"https://www.youtube.com/embed/l11HrVDPi00?enablejsapi=1\" title=\"YouTube video player\" frameborder=\"0\" allow=\"accelerometer; autoplay; clipboard-write; encrypted-media; gyroscope; picture-in-picture; web-share\" allowfullscreen></iframe>" +
			"</div></div>");
		builder.OpenElement(37, "div");
		builder.AddAttribute(38, "class", "col-lg-7 col-xl-6");
		builder.AddMarkupContent(39,
			"<div class=\"head mb-5 d-lg-none d-xl-block\">" +
			"<h2 class=\"text-md-center\"><span>How</span> it Works</h2>" +
			"<p class=\"pt-0 mb-3 text-md-center\">Our process is simple, with guidance and expert advice available to you every step of the way.</p>" +
			"</div>");
		builder.OpenComponent<Phoenix.Website.Frontend.Components.StepsLine.StepsLine>(40);
		builder.CloseComponent();
		builder.OpenComponent<Button>(41);
		builder.AddComponentParameter(42, "ClassName", "gold mt-4");
		builder.AddComponentParameter(43, "Text", "Submit your car");
		// This button is wired to HandleLuxClickAsync, so clicking it records a "premium" package
		// selection and starts a submission with the Lux plan.
		builder.AddComponentParameter(44, "OnClick", EventCallback.Factory.Create(this, HandleLuxClickAsync));
		builder.AddComponentParameter(45, "TestId", "submit-your-car-button");
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(46, "article");
		builder.AddAttribute(47, "class", "exposure");
		builder.OpenElement(48, "div");
		builder.AddAttribute(49, "class", "container");
		builder.OpenElement(50, "div");
		builder.AddAttribute(51, "class", "row sell-hint justify-content-lg-center");
		builder.AddMarkupContent(52, "<h2 class=\"text-center\">Why <span>EVTARO</span> Cars</h2>");
		builder.AddMarkupContent(53,
			"<p class=\"pt-0 mb-5 text-center\">EVTARO Cars has a unique position in the market. Some of our distinct advantages include:</p>");

		builder.OpenElement(54, "div");
		builder.AddAttribute(55, "class", "col-sm-6 col-lg-4 col-xl-3");
		builder.OpenComponent<ImageWithText>(56);
		builder.AddComponentParameter(57, "Text", "Worldwide Exposure");
		builder.AddComponentParameter(58, "SubText",
			"We have a dedicated global audience of millions of followers, giving your car unmatched reach and exposure.");
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(59, "div");
		builder.AddAttribute(60, "class", "col-sm-6 col-lg-4 col-xl-3");
		builder.OpenComponent<ImageWithText>(61);
		builder.AddComponentParameter(62, "Text", "Expert Support");
		builder.AddComponentParameter(63, "SubText",
			"Our carefully assembled auction team has extensive experience with both traditional auction houses and online platforms, and know how to showcase your vehicle in its best light.");
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(64, "div");
		builder.AddAttribute(65, "class", "col-sm-6 col-lg-4 col-xl-3");
		builder.OpenComponent<ImageWithText>(66);
		builder.AddComponentParameter(67, "Text", "Premium Only");
		builder.AddComponentParameter(68, "SubText",
			"Avoid the “traffic jam” of an overcrowded auction where your car competes for attention - your vehicle’s auction gets proper time in the spotlight, to achieve a higher end result.");
		builder.CloseComponent();
		builder.CloseElement();

		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		// From here to the dialog, the components still sit inside the section opened at sequence
		// 4.
		builder.OpenComponent<FrequentlyAskedQuestionsSection>(69);
		builder.AddComponentParameter(70, "ClassName", "center");
		builder.CloseComponent();

		builder.OpenComponent<PackageDialog>(71);
		builder.AddComponentReferenceCapture(72, value => _packageDialog = (PackageDialog)value);
		builder.CloseComponent();

		// Closes the page-container section. Newsletter and the script tag render after it as
		// siblings.
		builder.CloseElement();

		builder.OpenComponent<Newsletter>(73);
		builder.CloseComponent();

		// Loads the page's own script, which is expected to define the onYouTubeIframeAPIReady
		// function that OnAfterRender calls.
		builder.AddMarkupContent(74, "<script src=\"Pages/SellYourCarPage.razor.js\"></script>");
	}

	/// <summary>
	/// Fills HeadContent with Open Graph and description meta tags, the YouTube iframe API script
	/// and a canonical link. Only og:url and og:image are built as elements because their values
	/// come from NavManager at render time.
	/// </summary>
	private void RenderHeadContent(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0,
			"<meta property=\"og:title\" content=\"Sell Your Exotic, Classic, or Collectible Car with EVTARO Cars\">" +
			"<meta property=\"og:description\" content=\"Sell your exotic or collectible car with EVTARO Cars. Reach a global audience of discerning buyers and maximize your return with our expert services.\">" +
			"<meta name=\"description\" content=\"Sell your exotic or classic vehicle on a global platform with EVTARO Cars. Our process is simple, with guidance and expert advice available to you every step of the way.\">" +
			"<meta property=\"og:site_name\" content=\"EVTARO Cars\">");
		builder.OpenElement(1, "meta");
		builder.AddAttribute(2, "property", "og:url");
		// Uses the full current URI, so any query string on the page address also ends up in
		// og:url.
		builder.AddAttribute(3, "content", NavManager.Uri);
		builder.CloseElement();
		builder.AddMarkupContent(4, "<meta property=\"og:type\" content=\"website\">");
		builder.OpenElement(5, "meta");
		builder.AddAttribute(6, "property", "og:image");
		builder.AddAttribute(7, "content", NavManager.BaseUri + "Assets/Favicon/og-image-1200x630.png");
		builder.CloseElement();
		builder.AddMarkupContent(8,
			"<script src=\"https://www.youtube.com/iframe_api\"></script>" +
			"<link href=\"https://sbxcars.com/sell-your-vehicle\" rel=\"canonical\">");
	}

	/// <summary>
	/// Builds the four required contact fields and the submit button. Each FormField gets an
	/// expression naming a Model.Contact property. Its input sends change events to a handler that
	/// re-validates that field, and sends key presses to a handler that submits on Enter.
	/// </summary>
	private void RenderInquiryFields(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "form-grid pt-3");

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "form-item");
		builder.OpenComponent<FormField>(4);
		builder.AddComponentParameter(5, "Property", (Expression<Func<object>>)(() => Model.Contact.GivenNames));
		builder.AddAttribute(6, "ChildContent", (RenderFragment)(field =>
		{
			field.AddMarkupContent(0, "<label>First Name *</label>");
			field.OpenComponent<TextInput>(1);
			field.AddComponentParameter(2, "AutoFocus", false);
			field.AddComponentParameter(3, "OnKeyPress", EventCallback.Factory.Create<InputKeyEventArgs>(this, HandleFirstNameInputAsync));
			field.AddComponentParameter(4, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<string>>(this, HandleFirstNameChange));
			field.AddComponentParameter(5, "PlaceholderText", "John");
			field.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(7, "div");
		builder.AddAttribute(8, "class", "form-item");
		builder.OpenComponent<FormField>(9);
		builder.AddComponentParameter(10, "Property", (Expression<Func<object>>)(() => Model.Contact.LastName));
		builder.AddAttribute(11, "ChildContent", (RenderFragment)(field =>
		{
			field.AddMarkupContent(0, "<label>Last Name *</label>");
			field.OpenComponent<TextInput>(1);
			field.AddComponentParameter(2, "PlaceholderText", "Doe");
			field.AddComponentParameter(3, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<string>>(this, HandleLastNameChange));
			field.AddComponentParameter(4, "OnKeyPress", EventCallback.Factory.Create<InputKeyEventArgs>(this, HandleLastNameInputAsync));
			field.AddComponentParameter(5, "TestId", "firstNameInput");
			field.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(12, "div");
		builder.AddAttribute(13, "class", "form-item span-2");
		builder.OpenComponent<FormField>(14);
		builder.AddComponentParameter(15, "Property", (Expression<Func<object>>)(() => Model.Contact.Email));
		builder.AddAttribute(16, "ChildContent", (RenderFragment)(field =>
		{
			field.AddMarkupContent(0, "<label>E-mail *</label>");
			field.OpenComponent<TextInput>(1);
			field.AddComponentParameter(2, "PlaceholderText", "johndoe@mail.example");
			field.AddComponentParameter(3, "OnKeyPress", EventCallback.Factory.Create<InputKeyEventArgs>(this, HandleEmailInputAsync));
			field.AddComponentParameter(4, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<string>>(this, HandleEmailChange));
			field.AddComponentParameter(5, "TestId", "lastNameInput");
			field.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(17, "div");
		builder.AddAttribute(18, "class", "form-item label span-2");
		builder.OpenComponent<FormField>(19);
		builder.AddComponentParameter(20, "Property", (Expression<Func<object>>)(() => Model.Contact.Phone));
		builder.AddAttribute(21, "ChildContent", (RenderFragment)(field =>
		{
			field.AddMarkupContent(0, "<label>Phone number *</label>");
			field.OpenComponent<PhoneNumberInput>(1);
			field.AddComponentParameter(2, "TestId", "phone-number-input");
			// Only the phone input receives the read-only and disabled flags. The text inputs have
			// no such parameters here.
			field.AddComponentParameter(3, "IsReadOnly", IsReadOnly);
			field.AddComponentParameter(4, "IsDisabled", IsDisabled);
			field.AddComponentParameter(5, "OnChange", EventCallback.Factory.Create<InputChangeEventArgs<PhoneNumber>>(this, HandlePhoneChange));
			field.AddComponentParameter(6, "OnKeyPress", EventCallback.Factory.Create<InputKeyEventArgs>(this, HandlePhoneInputAsync));
			field.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseElement();

		builder.CloseElement();

		builder.OpenComponent<Button>(22);
		builder.AddComponentParameter(23, "ClassName", "gold");
		builder.AddComponentParameter(24, "Text", "Submit Inquiry");
		// Read from isSubmitting on every render, so the StateHasChanged call made before the
		// awaited ChatService call is what shows the busy state.
		builder.AddComponentParameter(25, "IsBusy", isSubmitting);
		builder.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create(this, HandleSubmitInquiryAsync));
		builder.CloseComponent();
	}

	#endregion
	
	/// <summary>
	/// Runs once on the first render. It records the page-start events, calls the page's YouTube JS
	/// hook without awaiting it, and applies the form.
	/// </summary>
	protected override void OnAfterRender(bool firstRender)
	{
		if (firstRender)
		{
			
			MetaPixelService.TrackCustom("InitiateSellYourVehicle");
			GoogleAnalyticsService.Track("sell_your_vehicle_start");
			
			JSRuntime.InvokeVoidAsync("onYouTubeIframeAPIReady").AndForget();
			
			// Must stay inside the first-render branch, after the reference capture has run. On
			// the first render IsSubmitInquiry is false, so the Form exists and form is set.
			form.Apply();
		}
	}

	/// <summary>
	/// Starts a submission with no plan. The busy flag goes back to false after
	/// StartSubmissionAsync returns, on both the error path and the success path.
	/// </summary>
	private async Task HandleGetStartedClickedAsync()
	{
		IsGetStartedBusy = true;
		await StartSubmissionAsync(null);
		IsGetStartedBusy = false;
	}

	/// <summary>
	/// Records a "standard" package choice before the awaited call, so the event is sent even if
	/// getting the draft key fails.
	/// </summary>
	private async Task HandleStandardClickAsync()
	{
		MetaPixelService.TrackCustom("SellYourVehicleSelectPackage", new { type = "standard" });
		GoogleAnalyticsService.Track("sell_your_vehicle_select_package", new { type = "standard" });
		
		IsStandardBusy = true;
		await StartSubmissionAsync(ListingSubmissionPlan.Standard);
		IsStandardBusy = false;
	}

	private async Task HandleLuxClickAsync()
	{
		MetaPixelService.TrackCustom("SellYourVehicleSelectPackage", new { type = "premium" });
		GoogleAnalyticsService.Track("sell_your_vehicle_select_package", new { type = "premium" });

		IsLuxBusy = true;
		await StartSubmissionAsync(ListingSubmissionPlan.Lux);
		IsLuxBusy = false;
	}

	private void HandleOmgClick()
	{
		NavigationManager.NavigateTo("/contact-us");
	}

	/// <summary>
	/// Gets or creates a draft key, then navigates to /sell with the key and the optional plan as
	/// query arguments. Example: a Lux click leads to /sell plus the query that ToQuery builds from
	/// key and plan.
	/// </summary>
	private async Task StartSubmissionAsync(ListingSubmissionPlan? plan)
	{
		var result = await SellYourCarClient.GetOrCreateDraftKeyAsync();

		// On failure, the visitor gets an error alert, the exception is logged, and the page stays
		// put. The step-1 analytics events are not sent.
		if (result.Exception != null)
		{
			AlertService.Add(AlertType.Error, "Sorry, there was a problem. :( Please try again later.");
			Logger.LogError("Failed to get or create submission key due to exception:\n{Exception}", result.Exception);
			return;
		}

		// plan may be null (the get-started path). The entry is still added, and ToQuery decides
		// how a null value appears.
		var navArgs = new Dictionary<string, object?>()
		{
			{ "key", result.Value! },
			{ "plan", plan },
		};
		
		MetaPixelService.TrackCustom("SellYourCarStep1");
		GoogleAnalyticsService.Track("sell_your_car_step_1");
		
		NavigationManager.NavigateTo("/sell" + navArgs.ToQuery());
	}

	/// <summary>
	/// Records a "white glove" package choice, then opens the captured PackageDialog. Nothing is
	/// navigated here.
	/// </summary>
	private async Task HandleContactUsClickAsync()
	{
		MetaPixelService.TrackCustom("SellYourVehicleSelectPackage", new { type = "white glove" });
		GoogleAnalyticsService.Track("sell_your_vehicle_select_package", new { type = "white glove" });
		
		await _packageDialog.ShowAsync();
	}

	
	/// <summary>
	/// Runs all four validators first, so every field state is refreshed instead of stopping at the
	/// first failure. If any field is invalid, form.ValidateAll surfaces the errors and nothing is
	/// sent.
	/// </summary>
	private async Task HandleSubmitInquiryAsync()
	{
		ValidateFirstName();
		ValidateLastName();
		ValidateEmail();
		ValidatePhone();

		if (firstNameValidationState == FormValidationState.Invalid ||
		    lastNameValidationState == FormValidationState.Invalid ||
		    phoneValidationState == FormValidationState.Invalid ||
		    emailValidationState == FormValidationState.Invalid)
		{
			form.ValidateAll();
			return;
		}

		// Sets the flag and renders before the await, so the button shows as busy while the
		// inquiry is in flight.
		isSubmitting = true;
		StateHasChanged();
		
		draftKey = await ChatService.SubmitInquiryAsync(Model.Contact);
		
		isSubmitting = false;
		// Any returned key other than an empty string counts as success. Only then are the
		// submit-inquiry events sent and the thank-you branch shown.
		IsSubmitInquiry = draftKey != "";
		
		if (IsSubmitInquiry)
		{
			MetaPixelService.TrackCustom("SellYourVehicleSubmitInquiry");
			GoogleAnalyticsService.Track("sell_your_vehicle_submit_inquiry");
		}
		
		// A second render is needed to clear the busy state and, on success, swap the form for the
		// thank-you box.
		StateHasChanged();
	}

	/// <summary>
	/// Reached only from the thank-you branch, so draftKey has already been set by a successful
	/// inquiry. The key is interpolated straight into the query string.
	/// </summary>
	private void HandleAddVehicleDetails()
	{
		MetaPixelService.TrackCustom("SellYourVehicleAddVehicleDetails");
		GoogleAnalyticsService.Track("sell_your_vehicle_add_vehicle_details");
		
		NavigationManager.NavigateTo($"/sell?key={draftKey}");
	}


	/// <summary>
	/// Pressing Enter in any of the four inputs runs the full submit path. Other keys are ignored.
	/// </summary>
	private async Task HandleFirstNameInputAsync(InputKeyEventArgs inputKeyEventArgs)
	{
		if (inputKeyEventArgs.Key == "Enter")
		{
			await HandleSubmitInquiryAsync();
		}
	}
	
	private async Task HandleLastNameInputAsync(InputKeyEventArgs inputKeyEventArgs)
	{
		if (inputKeyEventArgs.Key == "Enter")
		{
			await HandleSubmitInquiryAsync();
		}
	}

	private async Task HandleEmailInputAsync(InputKeyEventArgs inputKeyEventArgs)
	{
		if (inputKeyEventArgs.Key == "Enter")
		{
			await HandleSubmitInquiryAsync();
		}
	}

	private async Task HandlePhoneInputAsync(InputKeyEventArgs inputKeyEventArgs)
	{
		if (inputKeyEventArgs.Key == "Enter")
		{
			await HandleSubmitInquiryAsync();
		}
	}

	/// <summary>
	/// These change handlers ignore their event arguments and re-validate from Model.Contact. They
	/// depend on the FormField binding having already written the new value.
	/// </summary>
	private void HandleFirstNameChange(InputChangeEventArgs<string> args)
		=> ValidateFirstName();

	private void HandleLastNameChange(InputChangeEventArgs<string> args)
		=> ValidateLastName();
	
	private void HandleEmailChange(InputChangeEventArgs<string> args)
		=> ValidateEmail();
	
	private void HandlePhoneChange(InputChangeEventArgs<PhoneNumber> args)
		=> ValidatePhone();

	/// <summary>
	/// Null, empty or whitespace-only names are invalid. For example, "  " fails, while "Jo"
	/// passes.
	/// </summary>
	private void ValidateFirstName()
	{
		firstNameValidationState = string.IsNullOrWhiteSpace(Model.Contact.GivenNames)
			? FormValidationState.Invalid
			: FormValidationState.Valid;
		StateHasChanged();
	}

	private void ValidateLastName()
	{
		lastNameValidationState = string.IsNullOrWhiteSpace(Model.Contact.LastName)
			? FormValidationState.Invalid
			: FormValidationState.Valid;
		StateHasChanged();
	}
	
	/// <summary>
	/// The email rule is delegated to ValidationUtility.IsEmailValid, and whatever that helper
	/// returns decides the state.
	/// </summary>
	private void ValidateEmail()
	{
		emailValidationState = !ValidationUtility.IsEmailValid(Model.Contact.Email)
			? FormValidationState.Invalid
			: FormValidationState.Valid;
		StateHasChanged();
	}
	
	private void ValidatePhone()
	{
		// The number must be non-empty and contain only digits and hyphens. For example,
		// "555-0100" is valid, while "555 0100" fails on the space and "(555)0100" fails on the
		// brackets. The country code and prefix are not checked.
		phoneValidationState = Model.Contact.Phone.Number.Length > 0 &&
		                       !Model.Contact.Phone.Number.Any(c => !char.IsDigit(c) && c != '-')
			? FormValidationState.Valid
			: FormValidationState.Invalid;
		StateHasChanged();
	}
}
