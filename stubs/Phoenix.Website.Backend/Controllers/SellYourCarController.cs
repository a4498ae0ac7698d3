// Stand-in backend: the SellYourCar calls of the sell page, the short form and the steps wizard (Store/BackendStore.Sell.cs);
// the files of a draft go to the upload stand-in (Controllers/UploadsController.cs).
using Microsoft.AspNetCore.Mvc;
using Phoenix.Base.Shared.Dtos.Upload;
using Phoenix.Base.Shared.Exceptions;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Backend.Controllers;

public class SellYourCarController(BackendStore store) : ApiController(store)
{
    [HttpPost]
    public Result<UploadResponseDto> GetUploadURLs([FromBody] UploadRequestDto request)
    {
        var draft = Store.GetDraft(request.Key);
        if (draft.Exception is not null)
            return draft.Exception;
        return Store.IssueUploads("submissions/" + request.Key, request.FileNames);
    }

    [HttpPost]
    public Result<string> GetOrCreateDraftKey() => Store.GetOrCreateDraftKey(CurrentUser, DateTime.UtcNow);

    [HttpPost]
    public Result<string> GetOrCreateDraftKeyFromInquiryForm([FromBody] SubmissionContactDto contact) =>
        Store.GetOrCreateDraftKey(CurrentUser, contact, DateTime.UtcNow);

    [HttpGet]
    public Result<SubmissionDto> GetDraft(string submissionKey) => Store.GetDraft(submissionKey);

    [HttpPost]
    public Result SaveDraft([FromBody] SaveSubmissionDto request) => Store.SaveDraft(CurrentUser, request, DateTime.UtcNow);

    [HttpPost]
    public Result Submit([FromBody] SaveSubmissionDto request) => Store.Submit(CurrentUser, request, DateTime.UtcNow);
}
