/*
 * Handler signature receiving the FileUpload an upload success concerns.
 */
namespace Phoenix.Base.Frontend.Components.Files;

public delegate void FileUploadSuccessDelegate(FileUpload fileUpload);
