/*
 * Runs the sell-your-car submission flow through api/v1/SellYourCar. A draft key is fetched or
 * created, either bare or from inquiry contact details, and the draft is then read by that key. A
 * SaveSubmissionDto goes to SaveDraft or Submit.
 */
using System.Threading.Tasks;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Base.Shared.Dtos.Upload;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Clients;

public class SellYourCarClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/SellYourCar")
{
    public Task<Result<UploadResponseDto>> GetUploadURLsAsync(UploadRequestDto request) => PostAsync<UploadResponseDto>("GetUploadURLs", request);
    
    public Task<Result<string>> GetOrCreateDraftKeyAsync() => PostAsync<string>("GetOrCreateDraftKey");

    public Task<Result<string>> GetOrCreateDraftKeyFromInquiryFormAsync(SubmissionContactDto dto) => PostAsync<string>("GetOrCreateDraftKeyFromInquiryForm", dto);

    public Task<Result<SubmissionDto>> GetDraftAsync(string submissionKey) => GetAsync<SubmissionDto>("GetDraft", new { submissionKey = submissionKey });
    
    /// <summary>
    /// SaveDraft and Submit take the same DTO and differ only in the action name.
    /// </summary>
    public Task<Result> SaveDraftAsync(SaveSubmissionDto request) => PostAsync("SaveDraft", request);
    
    public Task<Result> SubmitAsync(SaveSubmissionDto request) => PostAsync("Submit", request);

}
