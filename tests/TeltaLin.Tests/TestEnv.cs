using System.Net.Sockets;
using Avalonia;
using Avalonia.Controls;
using Avalonia.VisualTree;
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

    /// <summary>Every window opened so far, newest last: message boxes open with no owner.</summary>
    public static readonly List<Window> Opened = [];

    static TestEnv() => Window.WindowOpenedEvent.AddClassHandler<Window>((w, _) => Opened.Add(w));

    /// <summary>Presses the button with this caption in the newest open window that has one.</summary>
    public static void Answer(string caption)
    {
        Pump();
        var button = Opened.Where(w => w.IsVisible).Reverse()
            .SelectMany(w => w.GetVisualDescendants().OfType<Button>())
            .First(b => b.IsVisible && (b.Content as string) == caption);
        Click(button);
    }

    /// <summary>Lets bindings, layout and posted work run.</summary>
    public static void Pump()
    {
        for (int i = 0; i < 3; i++)
            Dispatcher.UIThread.RunJobs();
    }

    /// <summary>Pumps until the condition holds (work posted from other threads), at most 5 s.</summary>
    public static void Until(Func<bool> cond)
    {
        for (int i = 0; i < 250 && !cond(); i++) { Pump(); Thread.Sleep(20); }
        Assert.True(cond());
    }

    /// <summary>The newest window of this type that <paramref name="owner"/> shows as its dialog.</summary>
    public static T Dialog<T>(Window owner) where T : Window
    {
        Pump();
        return owner.OwnedWindows.OfType<T>().Last();
    }

    /// <summary>Types into the named TextBox of a window.</summary>
    public static void Type(Window w, string name, string text) => w.FindControl<TextBox>(name)!.Text = text;

    /// <summary>Clicks a button as the user does: raises its Click.</summary>
    public static void Click(Button b)
    {
        b.RaiseEvent(new Avalonia.Interactivity.RoutedEventArgs(Button.ClickEvent));
        Pump();
    }
}
