/*
 * Holds a file path as a string, empty by default.
 */
namespace Phoenix.Common.Types;

public class FileReference
{
    public string Path { get; set; } = "";
}
