using System.Runtime.CompilerServices;
using Bunit;

namespace Phoenix.Tests;

internal static class TestSettings
{
    /// <summary>
    /// The site tests wait for what a backend on a real port and the client's hub connection bring; on a loaded machine
    /// that can take longer than bunit's one-second default.
    /// </summary>
    [ModuleInitializer]
    internal static void Initialize() => BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(15);
}
