using Avalonia.Controls;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winCosts : Window
{
    public winCosts()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Named in the XAML Click attribute; renaming breaks that wiring.
    /// </summary>
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
