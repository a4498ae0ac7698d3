/*
 * Reads categories from api/v1/Categories, either one category by its full path or the whole list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos;

namespace Phoenix.Website.Frontend.Clients;

public class CategoriesClient(HttpClient httpClient)
    : BaseClient(httpClient, "api/v1/Categories")
{
    /// <summary>
    /// The explicit type argument makes this call resolve to the inherited generic GetAsync, not
    /// back to this method.
    /// </summary>
    public Task<Result<CategoryDto>> GetAsync(string fullPath) => GetAsync<CategoryDto>("Get", new { fullPath });

    public Task<Result<List<CategoryDto>>> GetAllAsync() => GetAsync<List<CategoryDto>>("GetAll");
}
