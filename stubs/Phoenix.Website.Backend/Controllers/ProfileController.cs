// Stand-in backend: the Profile calls of the account: the profile fields (and phone number) and the visitor's country.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public partial class ProfileController
{
    /// <summary>Changes the fields the site sends (the others come as null); a new phone number is not verified yet.</summary>
    [HttpPost]
    public Result UpdateUserProfile([FromBody] UserDto dto)
    {
        if (CurrentUser is not { } record)
            return new UserNotSignedInException();
        var user = record.User;
        lock (Store.Sync)
        {
            if (dto.Username is not null && !string.Equals(dto.Username, user.Username, StringComparison.OrdinalIgnoreCase) &&
                Store.IsUsernameTaken(dto.Username))
                return new UsernameNotAvailableException();
            user.Username = dto.Username ?? user.Username;
            user.GivenNames = dto.GivenNames ?? user.GivenNames;
            user.LastName = dto.LastName ?? user.LastName;
            user.Bio = dto.Bio ?? user.Bio;
            user.ProfilePhoto = dto.ProfilePhoto ?? user.ProfilePhoto;
            user.Address = dto.Address ?? user.Address;
            if (dto.Phone is not null && dto.Phone.ToString() != user.Phone?.ToString())
            {
                user.Phone = dto.Phone;
                user.IsPhoneNumberVerified = false;
            }
        }
        return Result.Empty;
    }

    /// <summary>
    /// The country the visitor is in, as ISO 3166 alpha-2 ("" when unknown). The real backend locates the visitor's
    /// address; the stand-in, serving local addresses, takes the region of the browser's preferred language.
    /// </summary>
    [HttpGet]
    public Result<string> GetCountry() =>
        Request.GetTypedHeaders().AcceptLanguage.OrderByDescending(l => l.Quality ?? 1)
            .Select(l => l.Value.Value?.Split('-') ?? [])
            .FirstOrDefault(parts => parts.Length > 1 && parts[^1].Length == 2)?[^1].ToUpperInvariant() ?? "";
}
