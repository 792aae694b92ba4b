using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winFormattingTemplate : Window
{
    public winFormattingTemplate()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Bound from XAML by name; Close() without a result makes an awaited ShowDialog return null.
    /// </summary>
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        Close();
    }
}
