// Stand-in backend: the Auth calls of the site. The session is a cookie naming the signed-in person.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public class AuthController(BackendStore store) : ApiController(store)
{
    [HttpGet]
    public Result<UserDto> GetInfo() => CurrentUser is { } user ? user.User : new UserNotSignedInException();
}
