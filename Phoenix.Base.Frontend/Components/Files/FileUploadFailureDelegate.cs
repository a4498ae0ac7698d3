/*
 * Handler signature receiving the FileUpload an upload failure concerns.
 */
namespace Phoenix.Base.Frontend.Components.Files;

public delegate void FileUploadFailureDelegate(FileUpload fileUpload);
