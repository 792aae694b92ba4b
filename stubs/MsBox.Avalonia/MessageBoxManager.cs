// Stand-in for MessageBox.Avalonia (not served by any registry here): a real modal window with the
// asked buttons; ShowAsync returns the button pressed, None when the window is closed otherwise.
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Layout;
using MsBox.Avalonia.Enums;

namespace MsBox.Avalonia;

public interface IMsBox<T>
{
    Task<T> ShowAsync();
}

public static class MessageBoxManager
{
    /// <summary>
    /// This stub drops the icon argument, so no icon is shown, unlike MessageBox.Avalonia, which
    /// draws the icon beside the text.
    /// </summary>
    public static IMsBox<ButtonResult> GetMessageBoxStandard(string title, string text,
        ButtonEnum @enum = ButtonEnum.Ok, Icon icon = Icon.None,
        WindowStartupLocation windowStartupLocation = WindowStartupLocation.CenterScreen)
        => new StandardBox(title, text, @enum, windowStartupLocation);

    private sealed class StandardBox(string title, string text, ButtonEnum buttons, WindowStartupLocation location) : IMsBox<ButtonResult>
    {
        public async Task<ButtonResult> ShowAsync()
        {
            var result = ButtonResult.None;
            var window = new Window
            {
                Title = title,
                SizeToContent = SizeToContent.WidthAndHeight,
                CanResize = false,
                WindowStartupLocation = location,
            };
            var panel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Spacing = 6 };
            foreach (var (caption, value) in Captions(buttons))
            {
                var button = new Button { Content = caption, Name = "btn" + value };
                button.Click += (_, _) => { result = value; window.Close(); };
                panel.Children.Add(button);
            }
            window.Content = new StackPanel
            {
                Margin = new global::Avalonia.Thickness(16),
                Spacing = 12,
                Children = { new TextBlock { Text = text, MaxWidth = 480, TextWrapping = global::Avalonia.Media.TextWrapping.Wrap }, panel },
            };
            var owner = (global::Avalonia.Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;
            if (owner is { IsVisible: true })
                await window.ShowDialog(owner);
            else
            {
                var closed = new TaskCompletionSource();
                window.Closed += (_, _) => closed.TrySetResult();
                window.Show();
                await closed.Task;
            }
            return result;
        }

        private static (string, ButtonResult)[] Captions(ButtonEnum buttons) => buttons switch
        {
            ButtonEnum.YesNo => [("Yes", ButtonResult.Yes), ("No", ButtonResult.No)],
            ButtonEnum.OkCancel => [("Ok", ButtonResult.Ok), ("Cancel", ButtonResult.Cancel)],
            ButtonEnum.YesNoCancel => [("Yes", ButtonResult.Yes), ("No", ButtonResult.No), ("Cancel", ButtonResult.Cancel)],
            _ => [("Ok", ButtonResult.Ok)],
        };
    }
}
