using System.Net.Sockets;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Threading;
using Tlx2Server;

[assembly: AvaloniaTestApplication(typeof(TeltaLin.Tests.TestEnv))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeltaLin.Tests;

/// <summary>
/// Starts the stub server on loopback and writes the operator workstation's userprefs.ini before the
/// headless application starts.
/// </summary>
public static class TestEnv
{
    static string api;

    /// <summary>The UDP port the listener started by the latest sign-in binds.</summary>
    public static int UdpPort;

    public static AppBuilder BuildAvaloniaApp()
    {
        var server = StubServer.Create(["--urls", "http://127.0.0.1:0"]);
        server.StartAsync().GetAwaiter().GetResult();
        api = server.Urls.First() + "/";
        WritePrefs();
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        return AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }

    /// <summary>
    /// Points userprefs.ini at the stub and at a free UDP port: every sign-in starts another listener
    /// thread, which reads listenPort when it starts.
    /// </summary>
    public static void WritePrefs()
    {
        using (var probe = new UdpClient(0)) UdpPort = ((System.Net.IPEndPoint)probe.Client.LocalEndPoint!).Port;
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "userprefs.ini"), $"apiAddress=>{api}\nlistenPort=>{UdpPort}\n");
    }

    /// <summary>Pumps until the condition holds (work posted from other threads), at most 5 s.</summary>
    public static void Until(Func<bool> cond)
    {
        for (int i = 0; i < 250 && !cond(); i++) { Pump(); Thread.Sleep(20); }
        Assert.True(cond());
    }
}
