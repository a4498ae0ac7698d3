/*
 * Holds the metadata of one browser file that the JS interop code hands back to .NET: a numeric
 * reference id, the name, relative path, content type, last-modified time and size.
 */
using System.Runtime.CompilerServices;
using Phoenix.Base.Frontend.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Phoenix.Base.Frontend.Components.Files;

public class DOMFile
{
	public int RefId { get; set; }
	public string Name { get; set; } = "";
	public string RelativePath { get; set; } = "";
	public string ContentType { get; set; } = "";
	public DateTime LastModified { get; set; }
	public long Size { get; set; }
}
