using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;

namespace ZenveTor;

public partial class winDeliveryAddress : Window
{
    public winDeliveryAddress()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Bound by name from the axaml Click attribute, so keep both names matching.
    /// </summary>
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
