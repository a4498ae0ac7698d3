/*
 * Declares TimerDelegate, a void delegate type that takes no parameters.
 */
namespace Phoenix.Website.Frontend.Services
{
    public delegate void TimerDelegate();

}
