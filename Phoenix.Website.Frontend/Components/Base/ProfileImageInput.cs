/*
 * Lets the user upload, preview, remove or restore a profile photo and reports each outcome to the
 * parent through OnChange. When the current user has a profile photo or an upload has finished, it
 * shows a preview with a delete or back button; otherwise it shows a single-file FileArea.
 * Selecting a file checks its size, asks ProfileClient for an upload URL and wraps the file in a
 * FileUpload whose progress and success events drive re-rendering. IsProfileImageUploaded,
 * IsProfileImageToBeRemoved and FileUpload are the shared state that decide which view
 * BuildRenderTree draws.
 */
namespace Phoenix.Website.Frontend.Components.Base
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.JSInterop;
    using Phoenix.Base.Frontend.Components.Files;
    using Phoenix.Base.Shared.Dtos.Upload;
    using Phoenix.Base.Shared.Utility;
    using Phoenix.Website.Frontend.Clients;
    using Phoenix.Website.Frontend.Enums;
    using Phoenix.Website.Frontend.Services;

    public class ProfileImageInput : ComponentBase
    {
        [Inject]
        protected UserService UserService { get; set; } = null!;

        [Parameter]
        public string Value { get; set; } = "";

        [Parameter]
        public EventCallback<string> OnChange { get; set; }

        [Parameter]
        public string TestId { get; set; } = null!;

        [Inject]
        protected AlertService AlertService { get; set; } = null!;

        [Inject]
        protected ProfileClient ProfileClient { get; set; } = null!;

        [Inject]
        public IJSRuntime JSRuntime { get; set; } = null!;

        private bool IsProfileImageToBeRemoved { get; set; }

        private bool IsProfileImageUploaded { get; set; }

        private FileUpload? FileUpload { get; set; }

        /// <summary>
        /// 10 × 1024 × 1024 bytes; because the check uses &gt;=, a file of exactly 10485760 bytes
        /// is already rejected.
        /// </summary>
        private long _fileSizeLimit = 10485760; // 10 MB 

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The preview branch wins whenever the user already has a photo, even while it is
            // marked for removal; then isRemoving greys it out and swaps the delete button for a
            // back button.
            if (!string.IsNullOrEmpty(this.UserService.User?.ProfilePhoto) || this.IsProfileImageUploaded)
            {
                bool isRemoving = this.IsProfileImageToBeRemoved;
                Func<Task> onButtonClick = isRemoving ? this.HandleCancelProfilePhotoRemove : this.HandleProfilePhotoRemove;

                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "upload-item " + (isRemoving ? "grey-out" : ""));
                builder.AddAttribute(2, "data-testid", this.TestId);

                builder.OpenComponent<Button>(3);
                builder.AddComponentParameter(4, "TestId", isRemoving ? "back-button" : "delete-button");
                builder.AddComponentParameter(5, "ClassName", isRemoving ? "back" : "delete");
                builder.AddComponentParameter(6, "Image", isRemoving ? "/Assets/Icons/arrow-left.svg" : "/Assets/Icons/delete.svg");
                builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create(this, onButtonClick));
                builder.CloseComponent();

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "upload-image-wrapper");

                builder.OpenComponent<Image>(10);
                builder.AddComponentParameter(11, "TestId", "profile-image");
                builder.AddComponentParameter(12, "ClassName", "upload-image");
                builder.AddComponentParameter(13, "Src", ImageUtility.GetScaledImage(this.Value, 300, 300, 80, ""));
                builder.AddComponentParameter(14, "Alt", "Upload image");
                builder.AddComponentParameter(15, "Width", "51");
                builder.AddComponentParameter(16, "Height", "57");
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
                return;
            }

            // While an upload is active the area shows its progress as a whole percentage, e.g. a
            // Progress of 0.42 formats with P0 as 42% (spacing depends on culture).
            string areaText = this.FileUpload != null ? this.FileUpload.Progress.ToString("P0") : "Upload profile picture";

            builder.OpenComponent<FileArea>(17);
            builder.AddComponentParameter(18, "ClassName", "profile-image");
            builder.AddComponentParameter(19, "Text", areaText);
            builder.AddComponentParameter(20, "TestId", "profile-image-file-area-upload");
            builder.AddComponentParameter(21, "Image", "/Assets/Icons/user-bg.svg");
            builder.AddComponentParameter(22, "AllowMultiple", false);
            builder.AddComponentParameter(23, "OnFilesSelected", EventCallback.Factory.Create<List<DOMFile>>(this, this.HandleFilesSelected));
            builder.CloseComponent();
        }

        private async Task HandleFilesSelected(List<DOMFile> files)
        {
            // Any pending removal is dropped as soon as the handler runs, even if the list turns
            // out to be empty.
            this.IsProfileImageToBeRemoved = false;

            if (files.Count > 0)
            {
                // Only the first file is used; AllowMultiple is false on the area anyway.
                DOMFile file = files[0];
                if (file.Size >= this._fileSizeLimit)
                {
                    this.AlertService.Add(AlertType.Error, "Please upload a file smaller than 10 MB.");
                    return;
                }

                var getURLResult = await this.ProfileClient.GetUploadURLsAsync(new UploadRequestDto
                {
                    Key = "",
                    FileNames = new List<string> { file.Name },
                });

                // A failed URL request ends the handler without an alert and without changing the
                // view.
                if (getURLResult.Exception is not null)
                {
                    return;
                }

                // One file name was requested, so the first entry carries the upload target,
                // public URL and content type for it.
                var urlResponse = getURLResult.Value.URLs.First();
                this.UploadFile(urlResponse.UploadURL, urlResponse.URL, urlResponse.ContentType, file);
            }
        }

        /// <summary>
        /// Only constructs the FileUpload and subscribes to its events; a non-null FileUpload makes
        /// the area show progress instead of its prompt.
        /// </summary>
        private void UploadFile(string uploadURL, string url, string contentType, DOMFile domFile)
        {
            this.FileUpload = new FileUpload(this.JSRuntime, uploadURL, url, contentType, domFile);
            this.FileUpload.OnProgress += this.FileUpload_OnProgress;
            this.FileUpload.OnSuccess += this.FileUpload_OnSuccess;
        }

        private void FileUpload_OnProgress(FileUpload fileUpload)
        {
            this.StateHasChanged();
        }

        /// <summary>
        /// Clears the active upload, stores the new URL as Value and switches to the preview. The
        /// parent gets the URL, or null when IsSuccess is false; the callback task is discarded so
        /// this synchronous handler does not wait for it.
        /// </summary>
        private void FileUpload_OnSuccess(FileUpload fileUpload)
        {
            this.FileUpload = null;
            this.Value = fileUpload.Url;
            this.IsProfileImageUploaded = true;

            _ = this.OnChange.InvokeAsync(fileUpload.IsSuccess ? fileUpload.Url : null);
            this.StateHasChanged();
        }

        /// <summary>
        /// Refuses with an alert when there is no value; otherwise empties Value, marks the photo
        /// for removal and sends the empty string to the parent.
        /// </summary>
        private async Task HandleProfilePhotoRemove()
        {
            if (string.IsNullOrWhiteSpace(this.Value))
            {
                this.AlertService.Add(AlertType.Error, "No profile photo to be removed.");
                return;
            }

            this.Value = "";
            this.IsProfileImageToBeRemoved = true;
            this.IsProfileImageUploaded = false;

            _ = this.OnChange.InvokeAsync(this.Value);
        }

        /// <summary>
        /// Resets both flags and sends the literal 'CancelDeletion', which the parent can tell
        /// apart from the empty string sent on removal.
        /// </summary>
        private async Task HandleCancelProfilePhotoRemove()
        {
            this.IsProfileImageUploaded = false;
            this.IsProfileImageToBeRemoved = false;

            _ = this.OnChange.InvokeAsync("CancelDeletion");
        }

        /// <summary>
        /// FileUpload must be non-null here; the upload is cancelled and cleared, so the file area
        /// returns to its prompt text.
        /// </summary>
        private void CancelUpload(FileUpload fileUpload)
        {
            this.IsProfileImageUploaded = false;
            this.FileUpload!.Cancel();
            this.FileUpload = null;
            this.StateHasChanged();
        }
    }
}
