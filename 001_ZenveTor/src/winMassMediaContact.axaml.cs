using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace ZenveTor;

public partial class winMassMediaContact : Window
{
    public winMassMediaContact()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Bound by name from the XAML Click attribute; renaming breaks it.
    /// </summary>
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        Close();
    }
}
