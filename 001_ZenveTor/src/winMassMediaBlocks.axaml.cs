using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;


namespace ZenveTor;

public partial class winMassMediaBlocks : Window
{
    public winMassMediaBlocks()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Bound from XAML by name; closes without a result, so the chosen dates and comment are
    /// discarded.
    /// </summary>
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        Close();
    }
}
