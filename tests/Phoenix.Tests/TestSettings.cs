using System.Runtime.CompilerServices;
using Bunit;

// The site tests each start a backend and a hub connection: one at a time, they don't starve each other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
