// Stand-in backend: the Profile calls of the profile pages (summary, my bids, the other party of an ended auction) and of
// a person's public profile.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Common.Results;
using Phoenix.Website.Backend.Store;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Listing;
using Phoenix.Website.Shared.Exceptions;

namespace Phoenix.Website.Backend.Controllers;

public partial class ProfileController // its constructor: ProfileController.Newsletter.cs
{
    [HttpGet]
    public Result<ProfileSummaryDto> GetProfileSummary() =>
        CurrentUser is { } user ? Store.SummaryOf(user.User.Id) : new UserNotSignedInException();

    [HttpGet]
    public Result<List<ListingDto>> GetAllUserBids() =>
        CurrentUser is { } user ? Store.ListingsBidOnBy(user.User.Id) : new UserNotSignedInException();

    [HttpGet]
    public Result<PostAuctionUserDto> GetPostAuctionUserInfoById(long userProfileId) => Store.PostAuctionContact(CurrentUser, userProfileId);

    [HttpGet]
    public Result<PublicUserDto> GetPublicUserProfileByUsername(string username) =>
        Store.FindByUsername(username) is { } user ? BackendStore.PublicProfile(user.User) : new UserNotFoundException();
}
