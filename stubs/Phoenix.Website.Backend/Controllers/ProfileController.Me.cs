// Stand-in backend: the Profile call of the profile picture: upload URLs in the person's own folder of the upload store
// (Store/BackendStore.Uploads.cs), where the browser then sends the picture and reads it back.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Base.Shared.Dtos.Upload;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public partial class ProfileController
{
    [HttpPost]
    public Result<UploadResponseDto> GetUploadURLs([FromBody] UploadRequestDto request) =>
        CurrentUser is { } user ? Store.IssueUploads($"profiles/{user.User.Id}", request.FileNames) : new UserNotSignedInException();
}
