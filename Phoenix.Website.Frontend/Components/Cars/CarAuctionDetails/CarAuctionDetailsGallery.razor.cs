/*
 * Renders a listing's media gallery: a main image, a side strip of further media, category tabs,
 * view and favorite counters, a Schedule Viewing button and the share, sign-in and contact-seller
 * dialogs. It also keeps a JavaScript LightGallery in step with the listing through interop. The
 * field currentTag drives which media the render shows. SelectImageCategoryAsync sets it, and is
 * called by the tab radios, by OnParametersSetAsync and, through JSInvokable, by the JS gallery.
 * Slides are always sent as gallery images followed by videos, so the click and tab handlers turn
 * a choice into a slide index by counting or searching that same order. OnAfterRenderAsync
 * initializes the JS gallery once elements exist, and DisposeAsync unsubscribes the service events
 * and disposes it.
 */
#pragma warning disable 1591

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.JSInterop;
    using Microsoft.AspNetCore.Components;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using static Microsoft.AspNetCore.Components.Web.RenderMode;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using Phoenix.Website.Frontend;
using Phoenix.Website.Frontend.Components;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Modals;
using Phoenix.Website.Frontend.Utility;
using Phoenix.Base.Shared.Extensions;
using Phoenix.Base.Shared.Services;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Modals;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Utility;

    public partial class CarAuctionDetailsGallery : ComponentBase, IAsyncDisposable
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {

	// Gallery images leave out those whose tags are all "thumbnail" or "featured" (see
	// IsGalleryImage). When none are left, the method returns before emitting anything, so not
	// even the dialogs render.
	var galleryImages = Listing.Public.Images.Where(IsGalleryImage).ToArray();

    if (galleryImages.Length == 0)
    {
        return;
    }

	var filteredImages = new List<ListingImageDto>();
    // currentTag picks the set. "videos" gives only video thumbnails. "all" gives gallery images
    // followed by video thumbnails. Any other tag gives the gallery images that carry it, ignoring
    // case. Example: for "Interior" with images tagged [Exterior], [Interior] and [interior,
    // Other], the last two are chosen.
    if (currentTag.ToLower() == "videos")
    {
        filteredImages.AddRange(Listing.Public.Videos.Select(v => ToListingImage(v.Path)));
    }
    else if (currentTag.ToLower() == "all")
    {
        filteredImages.AddRange(galleryImages);
        filteredImages.AddRange(Listing.Public.Videos.Select(v => ToListingImage(v.Path)));
    }
    else
    {
		filteredImages = galleryImages
            .Where(i => i.Tags.Any(t => t.ToLower() == currentTag.ToLower())).ToList();
    }


    // The first item of the chosen set becomes the main image, and the side gallery receives the
    // rest through Skip(1).
    var mainImageDto = filteredImages.First();

    var tags = new List<string>
	{
		"All"
	};

	// The candidate tabs are "All", every distinct image tag and, when the listing has videos,
	// "Videos".
	tags.AddRange(galleryImages
		.SelectMany(img => img.Tags)
		.Distinct());

	if (Listing.Public.Videos.Count > 0)
	{
		tags.Add("Videos");
	}

	var categoryOrderList = new List<string>()
	{
		"All",
		"Exterior",
		"Interior",
        "Mechanical",
		"Documentation",
		"Other",
		"Videos"
	};

	// Filtering the fixed order list both sorts the tabs and drops any tag not in it. Example:
	// ["All", "Other", "Exterior", "Custom"] becomes ["All", "Exterior", "Other"]. Contains is
	// exact, so a tag spelled "exterior" gets no tab, though its images still show under "All".
	tags = categoryOrderList
		.Where(t => tags.Contains(t))
		.ToList();

            __builder.OpenComponent<SignDialog>(0);
            __builder.AddComponentReferenceCapture(1, (__value) => {
_signDialog = (SignDialog)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n\n");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "car-auction-details-gallery");
            __builder.AddAttribute(5, "b-65dj3ma7q9");
            // element is handed to the JS gallery in OnAfterRenderAsync, so it only has a value
            // after the first render.
            __builder.AddElementReferenceCapture(6, (__value) => {
                  element = __value;
            }
            );
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "car-gallery-container");
            __builder.AddAttribute(9, "b-65dj3ma7q9");
            __builder.OpenComponent<global::Phoenix.Website.Frontend.Common.PhotoSwipe.PhotoSwipe>(10);
            __builder.AddComponentParameter(11, "Tags", tags);
            __builder.AddAttribute(12, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(13, "div");
                __builder2.AddAttribute(14, "class", "row gx-3");
                __builder2.AddAttribute(15, "b-65dj3ma7q9");
                __builder2.OpenElement(16, "div");
                __builder2.AddAttribute(17, "class", "col-12 col-lg-9");
                __builder2.AddAttribute(18, "b-65dj3ma7q9");
                __builder2.OpenElement(19, "div");
                __builder2.AddAttribute(20, "class", "car-main-image");
                // The click's default browser action is suppressed here, and OnAfterRenderAsync
                // additionally asks JS to prevent dragging on mainImageElement.
                __builder2.AddEventPreventDefaultAttribute(21, "onclick", true);
                __builder2.AddAttribute(22, "b-65dj3ma7q9");
                __builder2.AddElementReferenceCapture(23, (__value) => {
                           mainImageElement = __value;
                }
                );
                __builder2.OpenComponent<CarGalleryCounter>(24);
                __builder2.AddComponentParameter(25, "ClassName", "d-none d-sm-flex");
                // The image counter counts gallery images only, whatever tab is selected, while
                // the video counter counts every video.
                __builder2.AddComponentParameter(26, "ImageCounter", galleryImages.Length.ToString());
                __builder2.AddComponentParameter(27, "VideoCounter", Listing.Public.Videos.Count.ToString());
                __builder2.AddComponentParameter(28, "OnImageCountClick", EventCallback.Factory.Create(this, HandleImageCountClickAsync));
                __builder2.AddComponentParameter(29, "OnVideoCountClick", EventCallback.Factory.Create(this, HandleVideoCountClickAsync));
                __builder2.CloseComponent();
                // On the videos tab the main slot shows the first video's thumbnail at 1024x1024.
                // On any other tab it shows mainImageDto at 1800x1800, but only when the listing
                // has images at all.
                if(currentTag.ToLower() == "videos")
                {
                if (Listing.Public.Videos.Count > 0)
                {
                    __builder2.OpenComponent<global::Phoenix.Website.Frontend.Common.PhotoSwipe.PhotoSwipeItem>(30);
                    __builder2.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create(this, async () => await HandleLightGalleryClickAsync(ToListingImage(Listing.Public.Videos.First().Path))));
                    __builder2.AddComponentParameter(32, "Path", Phoenix.Base.Shared.Utility.VideoUtility.GetYoutubeThumbnail(Listing.Public.Videos.First().Path));
                    __builder2.AddComponentParameter(33, "Width", 1024);
                    __builder2.AddComponentParameter(34, "Height", 1024);
                    __builder2.CloseComponent();
                }
                }
                else if (Listing.Public.Images.Count > 0)
                {
                    __builder2.OpenComponent<global::Phoenix.Website.Frontend.Common.PhotoSwipe.PhotoSwipeItem>(35);
                    __builder2.AddComponentParameter(36, "OnClick", EventCallback.Factory.Create(this, async () => await HandleLightGalleryClickAsync(mainImageDto)));
                    __builder2.AddComponentParameter(37, "Path", mainImageDto.Path);
                    __builder2.AddComponentParameter(38, "Alt", mainImageDto.AltText);
                    __builder2.AddComponentParameter(39, "Width", 1800);
                    __builder2.AddComponentParameter(40, "Height", 1800);
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(41, "\n\t\t\t\t");
                __builder2.OpenElement(42, "div");
                __builder2.AddAttribute(43, "class", "col-12 col-lg-3 car-images-wrapper");
                __builder2.AddAttribute(44, "b-65dj3ma7q9");
                __builder2.OpenElement(45, "div");
                __builder2.AddAttribute(46, "class", "wrapper");
                __builder2.AddAttribute(47, "b-65dj3ma7q9");
                __builder2.OpenComponent<LightGallery>(48);
                __builder2.AddComponentParameter(49, "ClassName", "d-grid gallery-container h-100 align-items-center justify-content-center");
                __builder2.AddComponentParameter(50, "Images", filteredImages.Skip(1));
                // The total is gallery images plus videos. Example: 12 gallery images and 2 videos
                // give "All media 14".
                __builder2.AddComponentParameter(51, "ViewAllText", $"All media {galleryImages.Length + Listing.Public.Videos.Count}");
                __builder2.AddComponentParameter(52, "OnClick", EventCallback.Factory.Create<ListingImageDto>(this, HandleLightGalleryClickAsync));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(53, "\n\n\t");
            __builder.OpenElement(54, "div");
            __builder.AddAttribute(55, "class", "row gx-3 buttons-wrapper");
            __builder.AddAttribute(56, "b-65dj3ma7q9");
            __builder.OpenElement(57, "div");
            __builder.AddAttribute(58, "class", "col-12 col-lg-9 gallery-buttons-wrapper");
            __builder.AddAttribute(59, "b-65dj3ma7q9");
            __builder.OpenComponent<RadioGroup>(60);
            __builder.AddAttribute(61, "ChildContent", (RenderFragment)((__builder2) => {
                 // Each tab is one radio item whose Value is true when it matches currentTag
                 // ignoring case. Its change handler passes the tab's display text, such as
                 // "Exterior", which then becomes currentTag.
                 foreach (var tag in tags)
                {
                __builder2.OpenComponent<RadioItem>(62);
                __builder2.AddComponentParameter(63, "ClassName", "text gallery-tab");
                __builder2.AddComponentParameter(64, "Id", tag);
                __builder2.AddComponentParameter(65, "TestId", tag + "-button");
                __builder2.AddComponentParameter(66, "Name", tag);
                __builder2.AddComponentParameter(67, "Text", tag);
                __builder2.AddComponentParameter(68, "Value", tag.ToLower() == currentTag.ToLower());
                __builder2.AddComponentParameter(69, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => SelectImageCategoryAsync(tag)));
                __builder2.CloseComponent();
                }
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(70, "\n\t\t\t");
            __builder.OpenComponent<ViewerCounterGroup>(71);
            __builder.AddComponentParameter(72, "ClassName", "desktop");
            __builder.AddComponentParameter(73, "AuctionViewsCount", CountNumberFormatter.FormatAsAbbreviated(Listing.Public.Cache.ViewCount));
            __builder.AddComponentParameter(74, "FavoritedCount", CountNumberFormatter.FormatAsAbbreviated(Listing.Public.Cache.FavoriteCount));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(75, "\n\t\t");
            __builder.OpenElement(76, "div");
            __builder.AddAttribute(77, "class", "col-12 col-lg-3 d-none d-sm-flex social-button-wrapper");
            __builder.AddAttribute(78, "b-65dj3ma7q9");
            __builder.OpenElement(79, "div");
            __builder.AddAttribute(80, "class", "wrapper");
            __builder.AddAttribute(81, "b-65dj3ma7q9");
            __builder.OpenElement(82, "div");
            __builder.AddAttribute(83, "class", "d-flex align-items-center gap-3");
            __builder.AddAttribute(84, "b-65dj3ma7q9");
                 // The button shows for anyone but the listing owner, including signed-out
                 // visitors, while ListingUtility reports the listing live at TimerService.Now. It
                 // is disabled when IsContactSellerEnabled is false. Its "active" class follows
                 // isNotify.
                 if (UserService.User?.Id != Listing.OwnerUserProfileId &&
                    ListingUtility.IsLive(Listing, TimerService.Now))
                {
                __builder.OpenComponent<Button>(85);
                __builder.AddComponentParameter(86, "ClassName", "text-start secondary " + (isNotify ? "active" : ""));
                __builder.AddComponentParameter(87, "IsDisabled", !IsContactSellerEnabled || !ListingUtility.IsLive(Listing, TimerService.Now));
                __builder.AddComponentParameter(88, "Text", "Schedule Viewing");
                __builder.AddComponentParameter(89, "OnClick", EventCallback.Factory.Create(this, HandleContactSellerAsync));
                __builder.AddComponentParameter(90, "TestId", "schedule-viewing-button");
                __builder.CloseComponent();
                }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(91, "\n\t\t\t");
            __builder.OpenComponent<ViewerCounterGroup>(92);
            __builder.AddComponentParameter(93, "ClassName", "mobile");
            __builder.AddComponentParameter(94, "AuctionViewsCount", CountNumberFormatter.FormatAsAbbreviated(Listing.Public.Cache.ViewCount));
            __builder.AddComponentParameter(95, "FavoritedCount", CountNumberFormatter.FormatAsAbbreviated(Listing.Public.Cache.FavoriteCount));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(96, "\n\n");
            __builder.OpenElement(97, "div");
            __builder.AddAttribute(98, "class", "hidden");
            __builder.AddAttribute(99, "id", "imageTagButtons");
            __builder.AddAttribute(100, "b-65dj3ma7q9");
     // Every slide's subHtml points at this hidden element by id, so the JS gallery can show these
     // tag buttons as a caption. The "active" class marks the button equal to currentTag, ignoring
     // case.
     foreach (var tag in tags)
    {
                __builder.OpenElement(101, "button");
                __builder.AddAttribute(102, "class", "tag-button " + (currentTag.Equals(tag, StringComparison.InvariantCultureIgnoreCase) ? "active" : ""));
                __builder.AddAttribute(103, "b-65dj3ma7q9");
                __builder.AddContent(104, tag);
                __builder.CloseElement();
    }
            __builder.CloseElement();
            __builder.AddMarkupContent(105, "\n\n");
            __builder.OpenComponent<ShareDialog>(106);
            __builder.AddComponentReferenceCapture(107, (__value) => {
_shareDialog = (ShareDialog)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(108, "\n");
            __builder.OpenComponent<SignDialog>(109);
            __builder.AddComponentReferenceCapture(110, (__value) => {
_signDialog = (SignDialog)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(111, "\n");
            __builder.OpenComponent<ContactSellerDialog>(112);
            __builder.AddComponentReferenceCapture(113, (__value) => {
contactSellerDialog = (ContactSellerDialog)__value;
            }
            );
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
 
	/// <summary>
	/// The component reads Listing's Public images, videos and cache counts on every render and in
	/// each handler.
	/// </summary>
	[Parameter]
	public required ListingDto Listing { get; set; }

	[Parameter] public int ShowSideImagesCount { get; set; } = 8;

	[Parameter]
	public string Image { get; set; }

	[Parameter]
	public bool IsContactSellerEnabled { get; set; }

	[Inject]
	protected IJSRuntime JSRuntime { get; set; }

	[Inject]
	protected FavoritesService FavoritesService { get; set; }

	[Inject]
	protected UserService UserService { get; set; }

	[Inject]
	protected IRenderingContext RenderingContext { get; set; }

	[Inject]
	private NavigationManager NavManager { get; set; }

	[Inject]
	private TimerService TimerService { get; set; }

	private bool isFavorited;

	private SignDialog _signDialog;
	private ElementReference element;
	private ElementReference mainImageElement;
	private ShareDialog _shareDialog;
	private ContactSellerDialog contactSellerDialog;

	/// <summary>
	/// currentTag starts as lowercase "all". Every comparison against it ignores case, so tab texts
	/// like "All" or "Videos" can be stored here as they are.
	/// </summary>
	private string currentTag = "all";
	private bool isNotify { get; set; }

	private string[] allMediaTags = Array.Empty<string>();

	protected override void OnInitialized()
	{
		// isFavorited starts from the service's current favorites. Both event subscriptions are
		// removed in DisposeAsync.
		isFavorited = FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		FavoritesService.OnChange += HandleFavoriteChanged;
		UserService.OnUserChanged += StateHasChanged;
	}

	protected override async Task OnParametersSetAsync()
	{
		// Slide order matters to every index calculation. Gallery images come first, each with a
		// 3000px source and a 400px thumbnail at quality 80 and its own tags. Videos follow, each
		// with an embed URL, a thumbnail poster and the single tag "Videos".
		var slides = new List<LightGallerySlide>();
		if (Listing.Public.Images.Count > 0)
		{
			slides.AddRange(Listing.Public.Images
			.Where(IsGalleryImage)
			.Select(i => new LightGallerySlide
			{
				src = ImageUtility.GetScaledImage(i.Path, 3000, 3000, 80, ""),
				thumb = ImageUtility.GetScaledImage(i.Path, 400, 400, 80, ""),
				tags = i.Tags.ToArray(),
				subHtml = "#imageTagButtons"
			}));
		}

		if (Listing.Public.Videos.Count > 0)
		{
			slides.AddRange(Listing.Public.Videos.Select(v =>
			{
				return new LightGallerySlide
				{
					src = VideoUtility.GetVideoEmbedURL(v.Path),
					poster = VideoUtility.GetYoutubeThumbnail(v.Path),
					tags = ["Videos"],
					subHtml = "#imageTagButtons"
				};
			}));
		}

		// JS is not available while prerendering. Otherwise, each parameter set replaces the JS
		// slides and then resets to the "all" tab and slide 0, so a tab the user picked does not
		// survive a parameter update.
		if (!RenderingContext.IsPrerendering && slides.Count > 0)
		{
			await JSRuntime.InvokeVoidAsync("Interop.LightGallery.UpdateSlides", slides);
			await SelectImageCategoryAsync("all");
		}
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		// This runs only once, because element and mainImageElement only get values after the
		// first render.
		if (firstRender == false)
		{
			return;
		}

		var slides = new List<LightGallerySlide>();
		if (Listing.Public.Images.Count > 0)
		{
			slides.AddRange(Listing.Public.Images
			.Where(IsGalleryImage)
			.Select(i => new LightGallerySlide
			{
				src = ImageUtility.GetScaledImage(i.Path, 3000, 3000, 80, ""),
				thumb = ImageUtility.GetScaledImage(i.Path, 400, 400, 80, ""),
				tags = i.Tags.ToArray(),
				subHtml = "#imageTagButtons"
			}));
		}

		if (Listing.Public.Videos.Count > 0)
		{
			slides.AddRange(Listing.Public.Videos.Select(v =>
			{
				return new LightGallerySlide
				{
					src = VideoUtility.GetVideoEmbedURL(v.Path),
					poster = VideoUtility.GetYoutubeThumbnail(v.Path),
					tags = ["Videos"],
					subHtml = "#imageTagButtons"
				};
			}));
		}
		
		if (slides.Count > 0)
		{
			// The DotNetObjectReference lets the JS gallery call back into
			// SelectImageCategoryAsync.
			await JSRuntime.InvokeVoidAsync("Interop.LightGallery.Initialize", DotNetObjectReference.Create(this), element, slides);
			await JSRuntime.InvokeVoidAsync("Interop.Drag.PreventDefault", mainImageElement);
		}
	}

    public async ValueTask DisposeAsync()
    {
        FavoritesService.OnChange -= HandleFavoriteChanged;
        UserService.OnUserChanged -= StateHasChanged;
        // Event handlers are removed before the JS gallery is disposed, so service changes no
        // longer re-render this component.
        await JSRuntime.InvokeVoidAsync("Interop.LightGallery.Dispose");
    }

	private async Task HandleImageCountClickAsync()
	{
		// No index is passed, which leaves the starting slide to the JS side.
		await JSRuntime.InvokeVoidAsync("Interop.LightGallery.OpenGalleryAtIndex");
	}

	private async Task HandleVideoCountClickAsync()
	{
		// Videos follow the gallery images in slide order, so the first video's index equals the
		// gallery image count. Example: 7 gallery images put the first video at index 7. With a
		// count of 0 the method returns without opening anything.
		var index = Listing.Public.Images.Count(IsGalleryImage);
		if(index == 0)
		{
			return;
		}
		await JSRuntime.InvokeVoidAsync("Interop.LightGallery.OpenGalleryAtIndex", index);
	}

	private async Task AddToFavoritesAsync()
	{
		if (UserService.User is null)
		{
			// Signed-out users only see the sign-in dialog, and nothing is added.
			await _signDialog.ShowAsync();
			return;
		}

		// isNotify flips on each call by a signed-in user and drives the Schedule Viewing button's
		// "active" class.
		isNotify = !isNotify;

		await FavoritesService.AddListingAsync(Listing.Id);
		// Re-reading the service's list makes isFavorited match the service after the await,
		// rather than being assumed true.
		isFavorited = FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		StateHasChanged();
	}

	private async Task RemoveFromFavoritesAsync()
	{
		await FavoritesService.RemoveListingAsync(Listing.Id);
		isFavorited = FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		StateHasChanged();
	}

	/// <summary>
	/// The JS gallery can invoke this through the reference passed at initialization. The component
	/// re-renders with the new tag before the JS gallery moves. With no images but some videos the
	/// index stays 0. With neither, it returns after re-rendering without calling JS.
	/// </summary>
	[JSInvokable]
	public async Task SelectImageCategoryAsync(string tag)
	{
		var index = 0;
		currentTag = tag;

		StateHasChanged();

		if (Listing.Public.Images.Count > 0)
		{
			var galleryImages = Listing.Public.Images.Where(IsGalleryImage).ToList();

			// Example for the videos tab: 5 gallery images give index 5, the first video's slide.
			if (tag.Equals("videos", StringComparison.InvariantCultureIgnoreCase) &&
				galleryImages.Count > 0)
			{
				index = galleryImages.Count(IsGalleryImage);
			}
			else if (tag.Equals("all", StringComparison.InvariantCultureIgnoreCase) == false)
			{
				// This finds the first gallery image carrying the tag, ignoring case, and takes
				// its position in the gallery list. Example: gallery [A(Exterior), B(Interior)]
				// and tag "interior" give index 1.
				index = galleryImages.IndexOf(Listing.Public.Images
					.Where(IsGalleryImage)
					.First(i => i.Tags.Any(t =>
						t.Equals(tag, StringComparison.InvariantCultureIgnoreCase))));

				if (index < 0)
				{
					index = 0;
				}
			}
			else
			{
				index = 0;
			}
		}
		else if(Listing.Public.Videos.Count > 0)
		{
			index = 0;
		}
		else
		{
			return;
		}

		// Tags are updated in JS before the jump, so GoToSlide moves within the gallery as
		// filtered by this tag.
		await JSRuntime.InvokeVoidAsync("Interop.LightGallery.UpdateTags", tag);
		await JSRuntime.InvokeVoidAsync("Interop.LightGallery.GoToSlide", index);
	}

	private void HandleFavoriteChanged()
	{
		// A listing counts as favorited only while a user is signed in.
		isFavorited = UserService.User is not null && FavoritesService.FavoriteListingIds.Contains(Listing.Id);
		StateHasChanged();
	}

	private async Task HandleLightGalleryClickAsync(ListingImageDto image)
	{
		if (Listing.Public.Images.Count > 0)
		{
			var galleryImages = Listing.Public.Images.Where(IsGalleryImage).ToList();

			if (Listing.Public.Videos.Count > 0)
			{
					galleryImages.AddRange(Listing.Public.Videos.Select(v => ToListingImage(v.Path)).ToList());
			}
			
			var index = galleryImages.IndexOf(image);

			if(index == -1)
			{
				var videoId = VideoUtility.GetVideoId(image.Path);
				index = galleryImages.IndexOf(galleryImages.First(m => m.Path.Contains(videoId)));
			}

			await JSRuntime.InvokeVoidAsync("Interop.LightGallery.OpenGalleryAtIndex", index);
		}
	}

	private async Task HandleShareAsync()
	{
		var listingUri = NavManager.Uri;

		var data = new ShareData
		{
			title = Listing.Public.Title,
			url = listingUri
		};

		// On mobile the native share is tried first. On desktop, or when the share returns false,
		// the share dialog opens instead.
		var isMobile = await JSRuntime.InvokeAsync<bool>("Interop.IsMobile");
		if (isMobile)
		{
			var isShared = await JSRuntime.InvokeAsync<bool>("Interop.Sharing.Share", data);
			if (isShared)
			{
				return;
			}
		}

		await _shareDialog.ShowAsync();
	}

	private ListingImageDto ToListingImage(string url)
	{
		// The thumbnail path stands in for the video, and the "Videos" tag matches the tag given
		// to video slides.
		return new ListingImageDto() { Path = VideoUtility.GetYoutubeThumbnail(url), Tags = ["Videos"] };
	}

	private async Task HandleContactSellerAsync()
	{
		// Verified bidders get the contact dialog, set up with the listing and seller ids.
		// Everyone else gets the sign dialog, requiring the bidder registration steps.
		if (UserService.IsVerifiedBidder() == true)
		{
			contactSellerDialog.ListingId = Listing.Id;
			contactSellerDialog.SellerUserProfileId = Listing.OwnerUserProfileId;
			await contactSellerDialog.ShowAsync();
			return;
		}

		_signDialog.RequiredSteps = RegisterBidderFlowUtility.RequiredSteps;
		await _signDialog.ShowAsync();
	}

	private bool IsGalleryImage(ListingImageDto listingImage)
	{
		// An image is excluded only when every tag is "thumbnail" or "featured", ignoring case.
		// Example: ["Featured", "Exterior"] stays in. An image with no tags is excluded, because
		// All over an empty list is true.
		var nonGalleryTags = new List<string> { "thumbnail", "featured" };
		if (listingImage.Tags.All(t => nonGalleryTags.Contains(t.ToLower())))
		{
			return false;
		}
		return true;
	}
    }
}
#pragma warning restore 1591
