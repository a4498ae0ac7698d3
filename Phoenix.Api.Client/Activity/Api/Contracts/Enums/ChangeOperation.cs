/*
 * Three change kinds with no explicit values, so Set is 0, Add 1, Remove 2, and Set is the
 * default.
 */
namespace Phoenix.Activity.Api.Contracts.Enums;

public enum ChangeOperation
{
    Set,
    Add,
    Remove,
}
