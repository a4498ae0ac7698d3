/*
 * Toggle kinds; Undefined is 0 and HoldsOptional takes 1 by counting up.
 */
namespace Phoenix.Base.Contracts.Enums;

public enum ToggleTypes
{
    Undefined = 0,
    HoldsOptional
}
