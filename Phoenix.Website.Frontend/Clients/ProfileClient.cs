/*
 * Covers profile work through api/v1/Profile. This includes upload URL requests, profile updates,
 * newsletter actions, public profile lookups by username or id, and lists of a user's bids and
 * favorites. Each method forwards to the GET or POST helper of BaseClient under its own action
 * name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Phoenix.Base.Frontend.Clients;
using Phoenix.Base.Shared.Dtos.Upload;
using Phoenix.Common.Results;
using Phoenix.Website.Frontend.Dtos;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Listing;

namespace Phoenix.Website.Frontend.Clients;

public class ProfileClient(HttpClient httpClient) : BaseClient(httpClient, "api/v1/Profile")
{
    /// <summary>
    /// Upload URLs are requested with an UploadRequestDto; SellYourCarClient posts the same request
    /// type to its own route.
    /// </summary>
    public Task<Result<UploadResponseDto>> GetUploadURLsAsync(UploadRequestDto request) => PostAsync<UploadResponseDto>("GetUploadURLs", request);
    
    public Task<Result> UpdateUserProfileAsync(UserDto dto) => PostAsync("UpdateUserProfile", dto);
    
    public Task<Result<PublicUserDto>> GetPublicUserProfileByUsernameAsync(string username) => GetAsync<PublicUserDto>("GetPublicUserProfileByUsername", new { username = username });
    
    public Task<Result> NewsletterSubscribeAsync(SubscribeNewsletterDto dto) => PostAsync("NewsletterSubscribe", dto);
    
    /// <summary>
    /// The bool is sent through GET as a named value called value.
    /// </summary>
    public Task<Result> NewsletterPopUpActivityReportAsync(bool value) => GetAsync("NewsletterPopUpActivityReport", new { value = value });
    
    public Task<Result<List<ListingDto>>> GetAllUserBidsAsync() => GetAsync<List<ListingDto>>("GetAllUserBids");
    
    /// <summary>
    /// This list is fetched with a POST that has no body, while the bids list beside it uses GET.
    /// </summary>
    public Task<Result<List<ListingDto>>> GetAllUserFavoritesAsync() => PostAsync<List<ListingDto>>("GetAllUserFavorites");
    
    public Task<Result<PublicUserDto>> GetPublicUserProfileByIdAsync(long userProfileId) => GetAsync<PublicUserDto>("GetPublicUserProfileById", new { userProfileId = userProfileId });
    
    public Task<Result<PostAuctionUserDto>> GetPostAuctionUserInfoByIdAsync(long userProfileId) => GetAsync<PostAuctionUserDto>("GetPostAuctionUserInfoById", new { userProfileId = userProfileId });
    
    public Task<Result<ProfileSummaryDto>> GetProfileSummaryAsync() => GetAsync<ProfileSummaryDto>("GetProfileSummary");
    
    public Task<Result<string>> GetCountryAsync() => GetAsync<string>("GetCountry");
}
