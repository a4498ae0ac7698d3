/*
 * Declares NotificationServiceDelegate, a void delegate type that takes no parameters.
 */
using Phoenix.Common.Results;

namespace Phoenix.Website.Frontend.Services
{
    public delegate void NotificationServiceDelegate();

}
