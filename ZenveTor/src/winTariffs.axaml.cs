/*
 * Avalonia window that loads its XAML layout on construction and closes when its cancel handler
 * runs.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winTariffs : Window
{
    public winTariffs()
    {
        InitializeComponent();
    }
    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
