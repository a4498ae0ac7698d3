/*
 * Set section type, whose only member is Unspecified (0).
 */
namespace Phoenix.Common.Enums
{
    public enum SetSectionType
    {
        Unspecified,
    }
}
