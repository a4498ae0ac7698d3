/*
 * Service contracts for the shared website code: loading application state, user info and profile
 * id, categories, comments, a typed configuration store and a ReCaptcha client. Most async calls
 * return Result or Result<T> wrappers, while comment deletion returns a bool. ICommentService
 * exposes its Comments list and raises OnCommentsChange when it changes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Phoenix.Common.Results;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Dtos.Comment;

namespace Phoenix.Website.Shared.Services
{
    /// <summary>
    /// The delegate passes no data, so a handler must read Comments again itself.
    /// </summary>
    public delegate void CommentServiceDelegate();

    public interface IApplicationStateProvider
    {
        ApplicationState State { get; }

        Task LoadAsync();
    }

    public interface IAuthService
    {
        Task<Result<UserDto>> GetInfoAsync();

        long GetUserProfileId();
    }

    public interface ICategoryService
    {
        Task<Result<CategoryDto>> GetAsync(string fullPath);
        Task<Result<List<CategoryDto>>> GetAllAsync();
    }

    public interface ICommentService
    {
        event CommentServiceDelegate OnCommentsChange;

        List<CommentDto> Comments { get; }

        Task<Result> LoadListingCommentsAsync(long listingId);
        Task<Result> AddAsync(CreateCommentDto createCommentDto);
        Task<bool> DeleteAsync(DeleteCommentDto deleteCommentDto);
        Task<Result<CommentVoteResponseDto>> UpdateLikesAndDislikes(CreateCommentVoteDto voteDto);
        Task<Result<CommentReportResponseDto>> ReportCommentAsync(CommentReportDto commentReportDto);
        int GetCommentCount();
    }

    public interface IConfigurationContainer
    {
        void Set<T>(T value);

        /// <summary>
        /// Set accepts any T, but Get needs a parameterless constructor, so some set types cannot
        /// be read back.
        /// </summary>
        T Get<T>() where T : new();
    }

    public interface IReCaptchaClientService
    {
        Task InitializeAsync();
        Task TerminateAsync();

        Task<string> ExecuteAsync(string token);
    }
}
