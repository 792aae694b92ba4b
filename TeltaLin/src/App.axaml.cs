using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using TeltaLin.DAO;
using TeltaLin.Views;

namespace TeltaLin;

public partial class App : Application
{
    /// <summary>
    /// Settings the listeners read; listenPort 0 means the default port.
    /// </summary>
    public class Config
    {
        public int listenPort { get; set; }
    }

    /// <summary>
    /// Reads the settings from userprefs.ini beside the executable.
    /// </summary>
    public static Config getConfig()
    {
        int.TryParse(UserPrefs.ExtractSetting("listenPort"), out int port);
        return new Config { listenPort = port };
    }

    public override void Initialize()
    {
        // Loads App.axaml, so themes and shared styles exist before any view is built.
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            desktop.MainWindow = new MainWindow();
        }

        base.OnFrameworkInitializationCompleted();
    }
}
