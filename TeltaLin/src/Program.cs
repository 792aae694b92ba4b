using System;
using System.Runtime.Versioning;
using Avalonia;
using System.Diagnostics.CodeAnalysis;

#nullable enable
namespace TeltaLin;

/// <summary>
/// Entry point. Main only starts the classic desktop lifetime, which blocks until the application
/// shuts down.
/// </summary>
class Program
{
    // Initialization code. Don't use any Avalonia, third-party APIs or any
    // SynchronizationContext-reliant code before AppMain is called: things aren't initialized
    // yet and stuff might break.
    [STAThread]
    public static void Main(string[] args)
    {
        // InfoWindow loads Assets/*.png by relative path; they are copied beside the executable.
        Environment.CurrentDirectory = AppContext.BaseDirectory;
        BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
    }

    // Avalonia configuration, don't remove; also used by visual designer.
    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            .LogToTrace();
}
