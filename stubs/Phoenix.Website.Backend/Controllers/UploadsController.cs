// Stand-in for the cloud storage the real site uploads files to and serves them from: the browser sends a file to the path
// that an upload-URL call issued (PUT, or POST), and reads it back there, or scaled (/cdn-cgi/image/<options>/<path>, here
// the file as it was sent).
using Microsoft.AspNetCore.Mvc;
using Phoenix.Website.Backend.Store;

namespace Phoenix.Website.Backend.Controllers;

public class UploadsController(BackendStore store) : ControllerBase
{
    [HttpPut("uploads/{**path}")]
    [HttpPost("uploads/{**path}")]
    public async Task<IActionResult> Upload(string path)
    {
        using var buffer = new MemoryStream();
        await Request.Body.CopyToAsync(buffer);
        return store.StoreUpload("uploads/" + path, buffer.ToArray()) ? Ok() : NotFound();
    }

    [HttpGet("uploads/{**path}")]
    [HttpGet("cdn-cgi/image/{options}/uploads/{**path}")]
    public IActionResult Read(string path) =>
        store.FindUpload("uploads/" + path) is { } file ? File(file.Bytes!, file.ContentType) : NotFound();
}
