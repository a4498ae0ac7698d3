/*
 * Parameterless, void-returning handler signature for the dialog service.
 */
namespace Phoenix.Base.Frontend.Services;

public delegate void DialogServiceDelegate();
