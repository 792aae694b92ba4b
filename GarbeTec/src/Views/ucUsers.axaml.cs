/*
 * Avalonia user control whose constructor only builds its visual tree from the paired XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using Avalonia.VisualTree;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Reactive.Concurrency;
using System.Text.Json.Nodes;
using GarbeTec;
using static System.Net.Mime.MediaTypeNames;

namespace GarbeTec.Views;

public partial class ucUsers : UserControl
{
    public ucUsers()
    {
        // Loads the XAML layout, so named child controls exist only after this call returns.
        InitializeComponent();
    }
}
