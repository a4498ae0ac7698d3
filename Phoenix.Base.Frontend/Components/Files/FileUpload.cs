/*
 * Tracks one browser file upload driven through JavaScript interop. The constructor records the
 * target and file, then starts the upload without awaiting it. The script reports back through the
 * JS-invokable handlers, which update state and raise the matching event. Cancel flags the upload
 * and asks the script to stop the transfer with the same reference id.
 */
using System.Runtime.CompilerServices;
using Phoenix.Base.Frontend.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Phoenix.Base.Frontend.Components.Files;

public class FileUpload
{
	/// <summary>
	/// The id ties the start and cancel calls to the same upload on the script side.
	/// </summary>
	private readonly string uploadRefId = Guid.NewGuid().ToString();
	private DOMFile _domFile;

	[Inject]
	protected IJSRuntime JSRuntime { get; set; }

	public event FileUploadSuccessDelegate? OnProgress;
	public event FileUploadSuccessDelegate? OnSuccess;
	public event FileUploadFailureDelegate? OnFailure;

	public string FileName { get; private set; }
	public long FileSize { get; private set; }
	public long Uploaded { get; private set; }
	/// <summary>
	/// Fraction of bytes sent, e.g. 512 of 2048 gives 0.25; a zero size yields 0.0 rather than
	/// dividing by zero.
	/// </summary>
	public double Progress => FileSize == 0 ? 0.0 : (double) Uploaded / FileSize;
	public string UploadUrl { get; private set; }
	public string Url { get; private set; }
	public string ContentType { get; private set; }
	public bool IsSuccess { get; private set; }
	public bool IsFailure { get; private set; }
	public bool IsCancelled { get; private set; }

	public FileUpload(IJSRuntime jsRuntime, string uploadUrl, string url, string contentType, DOMFile domFile)
	{
		JSRuntime		= jsRuntime;
		UploadUrl		= uploadUrl;
		Url				= url;
		ContentType		= contentType;
		FileName		= domFile.Name;
		_domFile		= domFile;

		// The constructor returns without waiting for the interop call to finish.
		BeginUploadAsync().AndForget();
	}

	[JSInvokable]
	public void HandleProgress(long uploaded, long fileSize)
	{
		Uploaded	= uploaded;
		FileSize	= fileSize;
		OnProgress?.Invoke(this);
	}

	[JSInvokable]
	public void HandleSuccess(int statusCode)
	{
		// A success reported after Cancel is ignored, so a cancelled upload does not raise
		// OnSuccess.
		if (IsCancelled)
			return;

		IsSuccess = true;
		OnSuccess?.Invoke(this);
	}

	[JSInvokable]
	public void HandleFailure(int statusCode)
	{
		IsFailure = true;
		OnFailure?.Invoke(this);
	}

	public void Cancel()
	{
		// The flag is set before the script is told to cancel, so a success callback arriving
		// meanwhile is dropped.
		IsCancelled = true;
		CancelAsync().AndForget();
	}

	// --- Private methods -------------------------------------------------------------------------

	private async Task BeginUploadAsync()
	{
		// The object reference lets the script call the handlers on this instance.
		await JSRuntime.InvokeVoidAsync("Interop.Files.UploadFile", DotNetObjectReference.Create(this), UploadUrl, _domFile, ContentType, uploadRefId);
	}

	private async Task CancelAsync()
	{
		await JSRuntime.InvokeVoidAsync("Interop.Files.CancelUpload", uploadRefId);
	}
}
