using Avalonia;
using Avalonia.Controls;
using Avalonia.VisualTree;
using Avalonia.Headless;
using Avalonia.Threading;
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

    /// <summary>Every window opened so far, newest last: message boxes open with no owner.</summary>
    public static readonly List<Window> Opened = [];

    static TestEnv() => Window.WindowOpenedEvent.AddClassHandler<Window>((w, _) => Opened.Add(w));

    /// <summary>Presses the button with this caption in the newest open window that has one.</summary>
    public static void Answer(string caption)
    {
        Pump();
        var button = Opened.Where(w => w.IsVisible).Reverse()
            .SelectMany(w => w.GetVisualDescendants().OfType<Button>())
            .First(b => (b.Content as string) == caption);
        Click(button);
    }

    /// <summary>Lets bindings, layout and posted work run.</summary>
    public static void Pump()
    {
        for (int i = 0; i < 3; i++)
            Dispatcher.UIThread.RunJobs();
    }

    /// <summary>The first window that <paramref name="owner"/> shows as its dialog.</summary>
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
