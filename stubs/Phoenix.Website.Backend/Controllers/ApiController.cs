// Stand-in backend: the base of its API controllers (api/v1/<Controller>/<Action>), as the site's clients call them.
using System.Security.Claims;
using Microsoft.AspNetCore.Mvc;
using Phoenix.Website.Backend.Store;

namespace Phoenix.Website.Backend.Controllers;

[Route("api/v1/[controller]/[action]")]
public abstract class ApiController(BackendStore store) : ControllerBase
{
    protected BackendStore Store { get; } = store;

    /// <summary>The signed-in person of this request, or null.</summary>
    protected UserRecord? CurrentUser =>
        long.TryParse(User.FindFirstValue(ClaimTypes.NameIdentifier), out var id) ? Store.FindUser(id) : null;
}
