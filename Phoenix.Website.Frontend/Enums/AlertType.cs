/*
 * Kinds of alert; ProfileLayout passes Error when sign-out fails.
 */
namespace Phoenix.Website.Frontend.Enums;

public enum AlertType
{
    Success,
    Error,
    None,
}
