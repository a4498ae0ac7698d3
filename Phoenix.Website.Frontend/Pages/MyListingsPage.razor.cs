/*
 * Shows the signed-in user's own listings and opens a listing from the route when one is given.
 * Visitors with no user are sent to the site root. Each time parameters are set, the page reloads
 * all the user's listings. If a slug is present, it finds the listing with that slug and lot
 * number and opens it. Opening a listing whose auction is Started shows the highest bidder's
 * post-auction details to the owner, and sends anyone else to the public listing page.
 */
#pragma warning disable 1591

namespace Phoenix.Website.Frontend.Pages
{
	using Microsoft.AspNetCore.Components;
	using Phoenix.Base.Frontend.Extensions;
	using Phoenix.Website.Frontend.Components.Profile.Listings;
	using Phoenix.Website.Frontend.Services;
	using Phoenix.Website.Shared.Dtos;
	using Phoenix.Website.Shared.Dtos.Listing;

	/// <summary>
	/// Represents my <see cref="MyListingsPage"/> component class.
	/// </summary>
	public partial class MyListingsPage
	{
		/// <summary>
		/// Gets or sets the <see cref="IListingService"/>.
		/// </summary>
		[Inject]
		protected IListingService ListingService { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="UserService"/>.
		/// </summary>
		[Inject]
		private UserService UserService { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="NavigationManager"/>.
		/// </summary>
		[Inject]
		private NavigationManager NavigationManager { get; set; }

		/// <summary>
		/// Gets or sets the lot number.
		/// </summary>
		[Parameter]
		public long LotNumber { get; set; }

		/// <summary>
		/// Gets or sets the slug.
		/// </summary>
		[Parameter]
		public string Slug { get; set; } = "";

		/// <summary>
		/// Gets or sets the is busy.
		/// </summary>
		private bool IsBusy { get; set; }

		/// <summary>
		/// Gets or sets the has error.
		/// </summary>
		private bool HasError { get; set; }

		/// <summary>
		/// Gets or sets the listings.
		/// </summary>
		private List<ListingDto> Listings { get; set; } = new List<ListingDto>();

		/// <inheritdoc />
		protected override void OnInitialized()
		{
			// With no signed-in user, the page redirects to the site root.
			if (this.UserService.User == null)
			{
				this.NavigationManager.NavigateTo("/");
			}
		}

		/// <inheritdoc />
		protected override void OnParametersSet()
		{
			if (string.IsNullOrWhiteSpace(this.Slug))
			{
				// Without a slug, the finalize view from an earlier route is cleared so that only
				// the list shows.
				this.finalizedListing = null;
			}

			// Runs fire-and-forget, so this method returns before the listings arrive; LoadAsync
			// calls StateHasChanged itself when it finishes.
			this.LoadAsync().AndForget();
		}

		private ListingDto? finalizedListing;
		private PostAuctionUserDto user = new PostAuctionUserDto();

		private async Task LoadAsync()
		{
			this.HasError = false;
			this.IsBusy = true;

			// Renders the busy state before the request is awaited.
			this.StateHasChanged();

			var getListingsResult = await this.ListingService.GetAllUserListingsAsync();

			this.IsBusy = false;

			// On failure the previous Listings are kept and only HasError is set.
			if (getListingsResult.Exception != null)
			{
				this.HasError = true;
			}
			else
			{
				this.Listings = getListingsResult.Value ?? new List<ListingDto>();
			}

			// The slug lookup runs only after Listings is filled, because it searches that list.
			if (!string.IsNullOrWhiteSpace(this.Slug))
			{
				this.LoadFinalizeAuctionPageAsync().AndForget();
			}

			this.StateHasChanged();
		}

		private async Task LoadFinalizeAuctionPageAsync()
		{
			// Both the slug and the lot number must match; with no match, nothing opens.
			var finalizeListing = this.Listings.FirstOrDefault(x => x.Public.Slug == this.Slug && x.Public.LotNumber == this.LotNumber);

			if (finalizeListing != null)
			{
				await this.OpenListingAsync(finalizeListing);
			}
		}

		/// <summary>
		/// True when the auction is Active or AvailableNow and the submission is not Rejected.
		/// </summary>
		private static readonly Func<ListingDto, bool> IsActiveListing = l =>
			(l.Public.Auction.Status == Phoenix.Common.Enums.ListingAuctionStatus.Active
				|| l.Public.Auction.Status == Phoenix.Common.Enums.ListingAuctionStatus.AvailableNow)
			&& l.Submission.Status != Website.Shared.Dtos.Listing.ListingSubmissionStatus.Rejected;

		private void HandleListingClick(ListingDto listing)
		{
			// The route change triggers OnParametersSet and a reload, and the listing is also
			// opened directly.
			this.NavigationManager.NavigateTo($"/my-listings/archived/{listing.Public.LotNumber}/{listing.Public.Slug}");

			this.OpenListingAsync(listing).AndForget();
		}

		private async Task OpenListingAsync(ListingDto listing)
		{
			// Only listings whose auction is Started are handled; any other status does nothing.
			if (this.IsFinalizingListing(listing))
			{
				this.finalizedListing = listing;

				// Only the owner sees the highest bidder's details; other users, or a null bidder
				// lookup, are redirected to the public listing page.
				if (this.UserService.User?.Id == this.finalizedListing.OwnerUserProfileId)
				{
					var getUserResult = await this.UserService.GetPostAuctionUserInfoByIdAsync(this.finalizedListing.Public.Cache.HighestBidderUserProfileId);

					if (getUserResult == null)
					{
						this.NavigationManager.NavigateTo($"/listing/{listing.Public.LotNumber}/{listing.Public.Slug}");

						return;
					}

					this.user = getUserResult;

					this.StateHasChanged();
				}
				else
				{
					this.NavigationManager.NavigateTo($"/listing/{listing.Public.LotNumber}/{listing.Public.Slug}");
				}
			}
		}

		private bool IsFinalizingListing(ListingDto listing) =>
			listing.Public.Auction.Status == Phoenix.Common.Enums.ListingAuctionStatus.Started;
	}
}
