/*
 * A signed vote: Up is 1, Down is -1, and Undefined is 0, the default.
 */
namespace Phoenix.Base.Contracts.Enums;

public enum Thumb
{
    Undefined = 0,
    Up = 1,
    Down = -1
}
