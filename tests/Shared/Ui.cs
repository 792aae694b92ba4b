using Avalonia.Controls;
using Avalonia.Threading;
using Avalonia.VisualTree;

namespace Tests.Shared;

/// <summary>What the headless tests of both programs do to windows: type, click, answer dialogs.</summary>
public static class Ui
{
    /// <summary>Every window opened so far, newest last: message boxes open with no owner.</summary>
    public static readonly List<Window> Opened = [];

    static Ui() => Window.WindowOpenedEvent.AddClassHandler<Window>((w, _) => Opened.Add(w));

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
