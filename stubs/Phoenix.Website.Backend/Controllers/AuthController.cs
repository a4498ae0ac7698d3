// Stand-in backend: the Auth calls of the site. The session is a cookie naming the signed-in person.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class AuthController(BackendStore store) : ApiController(store)
{
    [HttpGet]
    public Result<UserDto> GetInfo() => CurrentUser is { } user ? user.User : new UserNotSignedInException();

    [HttpPost]
    public async Task<Result<UserDto>> SignIn([FromBody] SignInDto dto)
    {
        var user = Store.FindUser(dto.Email);
        if (user is null || user.Password != dto.Password)
            return new WrongEmailOrPasswordException();
        await StartSessionAsync(user);
        return user.User;
    }

    [HttpPost]
    public async Task<Result> SignOut()
    {
        await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
        return Result.Empty;
    }

    private Task StartSessionAsync(UserRecord user) => HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme,
        new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user.User.Id.ToString()) },
            CookieAuthenticationDefaults.AuthenticationScheme)));
}
