/*
 * Two sort directions; Ascending is 0 and the default, Descending is 1.
 */
namespace Phoenix.Common.Search.Extensions;

public enum SortingOrder
{
    Ascending,
    Descending
}
