using Avalonia;
using Avalonia.Controls;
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
    public const string Url = "http://127.0.0.1:5181/";

    public static AppBuilder BuildAvaloniaApp()
    {
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "userprefs.ini"), "apiAddress=>" + Url + "\n");
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        StubServer.Create(["--urls", Url]).StartAsync().GetAwaiter().GetResult();
        return AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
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
