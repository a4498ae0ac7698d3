// Stand-in backend: the BFF session endpoints of single sign-on mode (/bff/user, /bff/login, /bff/logout). The real BFF
// sends /bff/login on to the identity provider's sign-in page; the stand-in shows a small sign-in form of its own that
// checks the same accounts as Auth/SignIn and starts the same cookie session. /bff/logout ends it and goes back.
using System.Net;
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using Phoenix.Website.Backend.Store;

namespace Phoenix.Website.Backend.Controllers;

[Route("bff")]
public class BffController(BackendStore store) : ControllerBase
{
    /// <summary>
    /// This stub answers without checking the X-CSRF header; the real BFF refuses a /bff/user call
    /// that lacks it with 401.
    /// </summary>
    [HttpGet("user")]
    public IActionResult UserClaims()
    {
        if (!long.TryParse(User.FindFirstValue(ClaimTypes.NameIdentifier), out var id) || store.FindUser(id) is not { } user)
            return Unauthorized(Array.Empty<object>());
        return Ok(new object[]
        {
            new { type = ClaimTypes.NameIdentifier, value = user.User.Id.ToString() },
            new { type = "name", value = user.User.Username },
            new { type = "bff:logout_url", value = "/bff/logout?sid=" + User.FindFirstValue("sid") },
        });
    }

    [HttpGet("login")]
    public IActionResult Login(string? returnUrl) => SignInForm(returnUrl, "");

    [HttpPost("login")]
    public async Task<IActionResult> Login([FromForm] string email, [FromForm] string password, [FromForm] string? returnUrl)
    {
        var user = store.FindUser(email ?? "");
        if (user is null || user.Password != password)
            return SignInForm(returnUrl, "The e-mail or password is incorrect.");
        await AuthController.StartSessionAsync(HttpContext, user);
        return LocalRedirect(Url.IsLocalUrl(returnUrl) ? returnUrl! : "/");
    }

    [HttpGet("logout")]
    public async Task<IActionResult> Logout(string? sid, string? returnUrl)
    {
        // as the real BFF: a signed-in session is ended only with its own session id
        if (User.Identity?.IsAuthenticated == true && sid != User.FindFirstValue("sid"))
            return BadRequest("Invalid session id");
        await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
        return LocalRedirect(Url.IsLocalUrl(returnUrl) ? returnUrl! : "/");
    }

    private ContentResult SignInForm(string? returnUrl, string error) => Content($"""
        <!DOCTYPE html>
        <html><head><meta charset="utf-8"><title>Sign in</title></head>
        <body style="font-family:sans-serif;max-width:22rem;margin:4rem auto">
        <h1>Sign in</h1>
        <p>Single sign-on (stand-in for the identity provider)</p>
        <form method="post" action="/bff/login">
        <p><label>E-mail<br><input name="email" type="email" required></label></p>
        <p><label>Password<br><input name="password" type="password" required></label></p>
        <input type="hidden" name="returnUrl" value="{WebUtility.HtmlEncode(returnUrl ?? "/")}">
        <p style="color:#b00">{WebUtility.HtmlEncode(error)}</p>
        <button type="submit">Sign in</button>
        </form></body></html>
        """, "text/html");
}
