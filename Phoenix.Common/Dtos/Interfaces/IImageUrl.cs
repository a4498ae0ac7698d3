/*
 * Declares a contract for any type that exposes a readable and writable image URL string.
 */
namespace Phoenix.Common.Dtos.Interfaces
{
    public interface IImageUrl
    {
        string ImageUrl { get; set; }
    }
}
