/*
 * Returns the browser's current URI as a path relative to the base URI, with a leading slash.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.IO;

namespace Phoenix.Base.Frontend.Extensions
{
    public static class NavigationManagerExt
    {
        public static string GetRelativePath(this NavigationManager self)
        {
            // Identical URIs give "/" directly.
            if (self.BaseUri == self.Uri)
            {
                return "/";
            }

            // Path.GetRelativePath can produce backslashes on Windows, so they are turned into URL
            // slashes.
            return "/" + Path.GetRelativePath(self.BaseUri, self.Uri).Replace("\\", "/");
        }
    }
}
