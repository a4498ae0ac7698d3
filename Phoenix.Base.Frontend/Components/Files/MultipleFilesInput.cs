/*
 * Input for a list of file references. Unless read-only, it shows a FileArea; selected files get
 * upload URLs from a service resolved by ClientType, called through reflection, and each matched
 * file becomes a FileUpload tracked in Uploads. On success the file's URL is appended to Value and
 * the upload is dropped. Removing a file or finishing an upload replaces _value with a new list
 * before raising the change.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Phoenix.Base.Frontend.Components;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Shared.Utility;
using Phoenix.Common.Results;
using Phoenix.Common.Types;

namespace Phoenix.Base.Frontend.Components.Files
{
	public class MultipleFilesInput : Input<List<FileReference>>
	{
		/// <summary>
		/// In-flight uploads; progress re-renders, and entries leave the list on success or cancel.
		/// </summary>
		private List<FileUpload> Uploads { get; } = new List<FileUpload>();

		/// <summary>
		/// Do not use this. Use <see cref="Value"/> instead.
		/// </summary>
		private List<FileReference> _value = new List<FileReference>();


		[Parameter]
		public required Type ClientType { get; set; }

		[Parameter]
		public bool IsCarGallery { get; set; } = false;

		[Parameter]
		public string TestId { get; set; }

		[Parameter]
		public string Key { get; set; } = "";

		/// <summary>
		/// Some examples of accepted files are:
		/// image/*
		/// .pdf
		/// .gif,.jpeg
		/// </summary>
		[Parameter]
		public string AcceptedFiles { get; set; } = "";


		/// <summary>
		/// The setter compares by reference, so assigning the same list instance does nothing; the
		/// handlers below copy the list for that reason.
		/// </summary>
		public override List<FileReference> Value
		{
			get { return _value; }
			set
			{
				if (value == _value)
				{
					return;
				}

				_value = value;
				RaiseChangeAsync(value).AndForget();
			}
		}


		[Inject]
		protected IJSRuntime JSRuntime { get; set; } = default!;

		[Inject]
		protected IServiceProvider ServiceProvider { get; set; } = default!;

		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "div");
			__builder.AddAttribute(1, "class", "file-area-container");
			__builder.AddAttribute(2, "data-testid", TestId);

			if (!IsReadOnly)
			{
				__builder.OpenComponent<FileArea>(4);
				__builder.AddComponentParameter(5, "AllowMultiple", true);
				__builder.AddComponentParameter(6, "OnFilesSelected", EventCallback.Factory.Create<List<DOMFile>>(this, HandleFilesSelected));
				__builder.AddComponentParameter(7, "AcceptedFiles", AcceptedFiles);
				__builder.CloseComponent();
			}

			// The gallery container is emitted only when there is a finished file or an upload to
			// show.
			if (Value.Any() || Uploads.Any())
			{
				__builder.OpenElement(8, "div");
				__builder.AddAttribute(9, "class", "car-placeholder-list-container");

				__builder.OpenElement(11, "div");
				__builder.AddAttribute(12, "class", "gallery-grid");

				foreach (var fileUpload in Uploads)
				{
					__builder.OpenElement(14, "div");
					__builder.AddAttribute(15, "class", "upload-item");

					__builder.OpenComponent<FileUploadView>(17);
					__builder.AddComponentParameter(18, "Value", fileUpload);
					__builder.AddComponentParameter(19, "OnCancel", EventCallback.Factory.Create<FileUpload>(this, () => CancelUpload(fileUpload)));
					__builder.CloseComponent();

					__builder.CloseElement();
				}

				foreach (var fileReference in Value)
				{
					var path = fileReference.Path.ToLower();
					// Detection is by lowercased extension: "Car.JPG" counts as an image, while
					// ".gif" or ".webp" falls to the extension badge below.
					var isImage = path.EndsWith(".jpeg") || path.EndsWith(".jpg") || path.EndsWith(".png") || path.EndsWith(".svg")
						|| path.EndsWith(".bmp") || path.EndsWith(".heic") || path.EndsWith(".heif");

					__builder.OpenElement(20, "div");
					__builder.AddAttribute(21, "class", "upload-item");
					__builder.AddAttribute(22, "data-testid", "upload-item");

					if (!IsReadOnly)
					{
						__builder.OpenComponent<Button>(24);
						__builder.AddComponentParameter(25, "ClassName", "delete");
						__builder.AddComponentParameter(26, "Image", "/Assets/Icons/delete.svg");
						__builder.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create(this, () => HandleFileRemove(fileReference)));
						__builder.CloseComponent();
					}

					__builder.OpenElement(28, "div");
					__builder.AddAttribute(29, "class", "item");
					__builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleOpenInNewTabAsync(fileReference.Path)));

					if (isImage)
					{
						__builder.OpenComponent<Image>(32);
						__builder.AddComponentParameter(33, "ClassName", "upload-image");
						// The thumbnail comes from ImageUtility.GetScaledImage with 200, 200 and
						// 80, and is displayed at 51 by 57.
						__builder.AddComponentParameter(34, "Src", ImageUtility.GetScaledImage(fileReference.Path, 200, 200, 80, ""));
						__builder.AddComponentParameter(35, "Alt", "Upload image");
						__builder.AddComponentParameter(36, "Width", "51");
						__builder.AddComponentParameter(37, "Height", "57");
						__builder.CloseComponent();
					}
					else
					{
						__builder.OpenElement(38, "div");
						__builder.AddAttribute(39, "class", "file");

						__builder.OpenElement(41, "span");
						var parts = fileReference.Path.Split('.');
						// The badge shows the text after the last dot, e.g. "report.pdf" gives
						// "pdf"; a path without a dot shows whole.
						__builder.AddContent(43, parts[parts.Length - 1]);
						__builder.CloseElement();

						__builder.CloseElement();
					}

					__builder.CloseElement();

					__builder.CloseElement();
				}

				__builder.CloseElement();

				__builder.CloseElement();
			}

			__builder.CloseElement();
		}

		private async Task HandleFilesSelected(List<DOMFile> files)
		{
			// The client is resolved from DI by ClientType, and GetRequiredService throws if it is
			// not registered.
			var handler = ServiceProvider.GetRequiredService(ClientType);

			// A public instance GetUploadURLsAsync is required. Its return value is cast to
			// Task<Result<UploadResponseDto>>, so any other return type throws
			// InvalidCastException.
			var method = ClientType.GetMethod("GetUploadURLsAsync", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
			if (method == null)
			{
				throw new Exception("Missing 'GetUploadURLsAsync' method in " + ClientType.FullName);
			}

			var dto = new Shared.Dtos.Upload.UploadRequestDto
			{
				Key = Key,
				FileNames = files.Select(f => f.Name).ToList()
			};

			var result = await ((Task<Result<Shared.Dtos.Upload.UploadResponseDto>>)method.Invoke(handler, [dto])!);

			// On a failed result or a null value, the selection is dropped silently and no uploads
			// start.
			if (result.Exception != null || result.Value == null)
			{
				return;
			}

			foreach (var w in result.Value.URLs)
			{
                // Returned entries are matched to selected files by name. With duplicate names
                // every entry maps to the first such file, and entries without a match are
                // skipped.
                var file = files.FirstOrDefault(f => f.Name == w.FileName);
                if (file != null)
                {
					UploadFile(w.UploadURL, w.URL, w.ContentType, file);
				}
            }
		}

		private void UploadFile(string uploadURL, string url, string contentType, DOMFile domFile)
		{
			var fileUpload = new FileUpload(JSRuntime, uploadURL, url, contentType, domFile);

			fileUpload.OnProgress += FileUpload_OnProgress;
			fileUpload.OnSuccess += FileUpload_OnSuccess;

			Uploads.Add(fileUpload);
		}

		private void FileUpload_OnProgress(FileUpload fileUpload)
		{
			StateHasChanged();
		}

		private void FileUpload_OnSuccess(FileUpload fileUpload)
		{
			// Save a new value array with the new url when upload has succeded on the frontend side.
			_value = _value.ToList();
			_value.Add(new FileReference { Path = fileUpload.Url });

			// The upload is removed only after its URL is in the value list, so the file does not
			// vanish between the two lists.
			Uploads.Remove(fileUpload);
			StateHasChanged();

			RaiseChangeAsync(Value, true).AndForget();
        }

		private void CancelUpload(FileUpload fileUpload)
		{
			// A cancelled upload is removed without touching Value.
			fileUpload.Cancel();
			Uploads.Remove(fileUpload);

			StateHasChanged();
		}

		private void HandleFileRemove(FileReference fileReference)
		{
			// Reinitialize list, to ensure the component is aware of the value change.
			// The OnParameterSet method is not invoked when it contains a reference to the original list.
			_value = _value.ToList();
			_value.Remove(fileReference);

			RaiseChangeAsync(Value, true).AndForget();
		}

        private async Task HandleOpenInNewTabAsync(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return;
            }

            // Any file, image or not, opens in a new tab through the URL from
            // ImageUtility.GetStaticImage.
            await JSRuntime.InvokeVoidAsync("window.open", ImageUtility.GetStaticImage(url), "_blank");
        }
	}
}
