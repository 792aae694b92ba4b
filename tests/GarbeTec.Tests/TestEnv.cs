using Avalonia;
using Avalonia.Headless;
using Tlx2Server;

[assembly: AvaloniaTestApplication(typeof(GarbeTec.Tests.TestEnv))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarbeTec.Tests;

/// <summary>
/// Starts the stub server on loopback and points the programs' userprefs.ini at it before the
/// headless application starts.
/// </summary>
public static class TestEnv
{
    public static AppBuilder BuildAvaloniaApp()
    {
        // Port 0: the system picks a free port, so parallel test runs never collide.
        var server = StubServer.Create(["--urls", "http://127.0.0.1:0"]);
        server.StartAsync().GetAwaiter().GetResult();
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "userprefs.ini"), "apiAddress=>" + server.Urls.First() + "/\n");
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        return AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }
}
