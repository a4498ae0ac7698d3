/*
 * Filter comparison kinds with fixed numbers from Equal at 0 to In at 10.
 */
namespace Phoenix.Common.Search.Extensions;

public enum FilterOperation
{
    Equal = 0,
    NotEqual = 1,
    GreaterThan = 2,
    LesserThan = 3,
    GreaterThanOrEqual = 4,
    LesserThanOrEqual = 5,
    Between = 6,
    BetweenOrEqual = 7,
    Contains = 8,
    DoesNotContain = 9,
    In = 10,
}
