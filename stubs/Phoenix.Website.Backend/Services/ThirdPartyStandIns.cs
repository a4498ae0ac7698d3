// Stand-in backend: plays the hosts of the third-party browser services the site loads (CDNs, Stripe.js, reCAPTCHA) for
// its own pages, by pointing those script URLs at its own copies, and answers image paths with a blank placeholder image
// and sound paths with a silent one (the real images and sounds live on a static-file CDN that is not here).
using System.Text;
using Microsoft.AspNetCore.Components.Endpoints;
using Microsoft.Extensions.FileProviders;

namespace Phoenix.Website.Backend.Services;

public static class ThirdPartyStandIns
{
    private static readonly (string From, string To)[] Rewrites =
    {
        ("https://js.stripe.com/v3/", "/third-party/stripe.js"),
        ("https://cdn.jsdelivr.net/npm/swiper@11/", "/third-party/swiper/"),
        ("https://cdnjs.cloudflare.com/ajax/libs/lightgallery/2.7.2/", "/third-party/lightgallery/"),
        ("https://www.google.com/recaptcha/api.js", "/third-party/recaptcha.js"),
    };

    private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".webp", ".gif", ".svg", ".ico" };

    private const string Placeholder =
        "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"9\" viewBox=\"0 0 16 9\"><rect width=\"16\" height=\"9\" fill=\"#d9d9d9\"/></svg>";

    // a WAV file of 16 silent samples
    private static readonly byte[] SilentSound = Convert.FromBase64String("UklGRjQAAABXQVZFZm10IBAAAAABAAEAQB8AAEAfAAABAAgAZGF0YRAAAACAgICAgICAgICAgICAgICA");

    public static WebApplication UseThirdPartyStandIns(this WebApplication app)
    {
        // the npm packages the build installs stand at the CDN paths; the CDN's .min.css names fall back to the plain files
        var modules = Path.Combine(app.Environment.ContentRootPath, "node_modules");
        app.Use(async (context, next) =>
        {
            var path = context.Request.Path.Value ?? "";
            if (path.StartsWith("/third-party/lightgallery/") && path.EndsWith(".min.css") &&
                !File.Exists(Path.Combine(modules, "lightgallery", path["/third-party/lightgallery/".Length..])))
                context.Request.Path = path[..^".min.css".Length] + ".css";
            await next();
        });
        foreach (var package in new[] { "swiper", "lightgallery" })
            if (Directory.Exists(Path.Combine(modules, package)))
                app.UseStaticFiles(new StaticFileOptions
                {
                    FileProvider = new PhysicalFileProvider(Path.Combine(modules, package)),
                    RequestPath = "/third-party/" + package,
                });

        // pages and scripts of this server point at the stand-ins instead of the third-party hosts
        app.Use(async (context, next) =>
        {
            if (context.Request.Path.StartsWithSegments("/_framework") || context.Request.Path.StartsWithSegments("/hub") ||
                context.Request.Path.StartsWithSegments("/api"))
            {
                await next();
                return;
            }
            context.Request.Headers.AcceptEncoding = "identity"; // the text is rewritten, so it is sent uncompressed
            var original = context.Response.Body;
            using var buffer = new MemoryStream();
            context.Response.Body = buffer;
            try
            {
                await next();
            }
            finally
            {
                context.Response.Body = original;
            }

            var type = context.Response.ContentType ?? "";
            if (buffer.Length > 0 && (type.StartsWith("text/html") || type.Contains("javascript")))
            {
                var text = Encoding.UTF8.GetString(buffer.ToArray());
                foreach (var (from, to) in Rewrites)
                    text = text.Replace(from, to);
                var bytes = Encoding.UTF8.GetBytes(text);
                context.Response.ContentLength = bytes.Length;
                await original.WriteAsync(bytes);
            }
            else
            {
                buffer.Position = 0;
                await buffer.CopyToAsync(original);
            }
        });
        return app;
    }

    public static WebApplication UsePlaceholderImages(this WebApplication app)
    {
        // after routing: an image or sound path that no static file answers (only the catch-all page would) gets the placeholder
        app.Use(async (context, next) =>
        {
            var endpoint = context.GetEndpoint();
            var path = context.Request.Path.Value ?? "";
            var unanswered = endpoint is null || endpoint.Metadata.GetMetadata<ComponentTypeMetadata>() is not null;
            if (unanswered && ImageExtensions.Any(e => path.EndsWith(e, StringComparison.OrdinalIgnoreCase)))
            {
                context.Response.ContentType = "image/svg+xml";
                await context.Response.WriteAsync(Placeholder);
                return;
            }
            if (unanswered && path.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
            {
                context.Response.ContentType = "audio/wav";
                await context.Response.Body.WriteAsync(SilentSound);
                return;
            }
            await next();
        });
        return app;
    }
}
