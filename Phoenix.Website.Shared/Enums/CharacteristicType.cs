/*
 * Seven characteristic value kinds; Unspecified is last, so the default is Boolean.
 */
namespace Phoenix.Website.Shared.Enums
{
    public enum CharacteristicType
    {
        Boolean,
        Number,
        String,
        Choice,
        ColorChoice,
        IconChoice,
        Unspecified
    }
}
