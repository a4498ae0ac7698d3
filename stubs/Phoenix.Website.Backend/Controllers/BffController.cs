// Stand-in backend: the BFF session endpoints of single sign-on mode (/bff/user, /bff/login, /bff/logout).
using System.Security.Claims;
using Microsoft.AspNetCore.Mvc;
using Phoenix.Website.Backend.Store;

namespace Phoenix.Website.Backend.Controllers;

[Route("bff")]
public class BffController(BackendStore store) : ControllerBase
{
    [HttpGet("user")]
    public IActionResult UserClaims()
    {
        if (!long.TryParse(User.FindFirstValue(ClaimTypes.NameIdentifier), out var id) || store.FindUser(id) is not { } user)
            return Unauthorized(Array.Empty<object>());
        return Ok(new object[]
        {
            new { type = ClaimTypes.NameIdentifier, value = user.User.Id.ToString() },
            new { type = "name", value = user.User.Username },
            new { type = "bff:logout_url", value = "/bff/logout" },
        });
    }
}
