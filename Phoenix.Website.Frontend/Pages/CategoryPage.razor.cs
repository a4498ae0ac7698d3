/*
 * Loads the category addressed by the route path and tracks loading, error and not-found state for
 * rendering. On initialization it registers a persistence callback that saves the loaded category
 * as JSON under "Category". Each load first tries to take that saved copy and calls the category
 * service only when none is available. A not-found result clears the category and, when an HTTP
 * context accessor exists, sets a 404 response status.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Phoenix.Base.Shared.Exceptions;
using Phoenix.Website.Frontend.Components.Auctions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Website.Frontend.Components.Base;
using Phoenix.Website.Frontend.Components.Cars;
using Phoenix.Website.Frontend.Components.Profile.Listings;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Services;

namespace Phoenix.Website.Frontend.Pages;

public partial class CategoryPage : IDisposable
{
	[Inject]
	protected StatusCodeService StatusCodeService { get; set; }
	[Inject]
	protected ICategoryService CategoryService { get; set; }
	[Inject]
	protected PersistentComponentState PersistentComponentState { get; set; }
	[Parameter] public string CategoryPath { get; set; } = "";
	/// <summary>
	/// Not injected: OnInitializedAsync resolves it through GetService, so it is null when no
	/// accessor is registered.
	/// </summary>
	protected IHttpContextAccessor HttpContextAccessor { get; set; }
	[Inject] protected IServiceProvider ServiceProvider { get; set; }
	[Inject] public IJSRuntime JSRuntime { get; set; }
	[Inject] private NavigationManager NavManager { get; set; }

	private CategoryDto Category { get; set; }
	private bool IsLoading { get; set; }
	private bool HasError { get; set; }

	private PagedDto<ListingDto> ComingSoon { get; set; } = new PagedDto<ListingDto>();
	private List<CategoryDto> Categories { get; set; } = new List<CategoryDto>();

	private PersistingComponentStateSubscription? subscription;

	protected override async Task OnInitializedAsync()
	{
		HttpContextAccessor = ServiceProvider.GetService<IHttpContextAccessor>();
		// The returned subscription is kept so Dispose can unregister the callback.
		subscription = PersistentComponentState.RegisterOnPersisting(PersistAsync);
		await LoadAsync();
	}

	protected override async Task OnParametersSetAsync()
	{
		await LoadAsync();
	}

	public void Dispose()
	{
		subscription?.Dispose();
	}

	private async Task PersistAsync()
	{
		PersistentComponentState.PersistAsJson("Category", Category);
	}

	private async Task LoadAsync()
	{
		HasError = false;
		// Taking an entry removes it, so only the first load can reuse persisted data and later
		// loads query the service.
		if (!PersistentComponentState.TryTakeFromJson("Category", out CategoryDto cat))
		{
			IsLoading = true;
			// The path gets a leading slash, so "cars/sedans" is requested as "/cars/sedans".
			var catResult = await CategoryService.GetAsync($"/{CategoryPath}");

			if (catResult.Exception is EntityNotFoundException)
			{
				if (HttpContextAccessor is not null)
				{
					HttpContextAccessor.HttpContext!.Response.StatusCode = 404;
				}

				// A null category with HasError still false distinguishes not-found from a failed
				// request.
				Category = null;
				IsLoading = false;
				StateHasChanged();
				return;
			}

			if (catResult.Exception is not null)
			{
				HasError = true;
				IsLoading = false;
				StateHasChanged();
				return;
			}

			cat = catResult.Value;
		}

		Category = cat;

		if (Category is not null)
		{
			// Gives Listings an empty list when it is null, whether the category was fetched or
			// restored.
			Category.Listings ??= new();
		}

		IsLoading = false;
		StateHasChanged();
	}

	private async Task ScrollToListing()
	{
		await JSRuntime.InvokeVoidAsync("Interop.ScrollToListing");
	}
}
