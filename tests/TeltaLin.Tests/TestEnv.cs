using System.Net.Sockets;
using System.Text.Json.Nodes;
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

    /// <summary>The stub's data, for rows no screen of this program writes.</summary>
    public static Store Db;

    public static AppBuilder BuildAvaloniaApp()
    {
        var server = StubServer.Create(["--urls", "http://127.0.0.1:0"]);
        server.StartAsync().GetAwaiter().GetResult();
        Db = (Store)server.Services.GetService(typeof(Store));
        // The CIS tariff also sells kind 13, whose digits hold kinds 1 and 3, and a service of four
        // kinds, so notice and copy are offered together though no service sells just those two;
        // one country has no provinces yet.
        foreach (var (coll, row) in new[] {
            ("kinds", """{"id":13,"name":"нарочным","required":false,"price":70}"""),
            ("services", """{"id":13,"tariffId":2,"name":"Обычная, уведомление, доставка к сроку, копия","kinds":[1,3,4,5]}"""),
            ("services", """{"id":14,"tariffId":2,"name":"Срочная, нарочным","kinds":[2,13]}"""),
            ("services", """{"id":15,"tariffId":2,"name":"Срочная, уведомление, нарочным","kinds":[2,3,13]}"""),
            ("countries", """{"id":4,"name":"Армения"}""") })
            Db.Rows(coll).Add(JsonNode.Parse(row));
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
