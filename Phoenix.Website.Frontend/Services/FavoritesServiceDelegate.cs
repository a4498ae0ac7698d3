/*
 * Parameterless notification signature; listeners read the current state themselves.
 */
using Phoenix.Website.Frontend.Clients;

namespace Phoenix.Website.Frontend.Services;

public delegate void FavoritesServiceDelegate();
