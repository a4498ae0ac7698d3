/*
 * Two slide kinds; Custom is 0 and therefore the default value.
 */
namespace Phoenix.Website.Shared.Enums
{
    public enum SlideType
    {
        Custom,
        Listing
    }
}
