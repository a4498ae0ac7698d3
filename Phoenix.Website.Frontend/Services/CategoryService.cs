/*
 * Implements ICategoryService by forwarding straight to CategoriesClient, fetching one category by
 * full path or all categories, and returning the client's Result unchanged without caching.
 */
namespace Phoenix.Website.Frontend.Services;

using Clients;
using Phoenix.Common.Results;
using Shared.Dtos;
using Shared.Services;

public class CategoryService : ICategoryService
{
    protected CategoriesClient CategoriesClient { get; set; }
    
    public CategoryService(CategoriesClient categoriesClient)
    {
        CategoriesClient = categoriesClient;
    }

    public async Task<Result<CategoryDto>> GetAsync(string fullPath)
    {
        return await CategoriesClient.GetAsync(fullPath);
    }

    public async Task<Result<List<CategoryDto>>> GetAllAsync()
    {
        return await CategoriesClient.GetAllAsync();
    }
}
