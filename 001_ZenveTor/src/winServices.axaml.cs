using Avalonia.Controls;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winServices : Window
{
    public winServices()
    {
        InitializeComponent();
    }
    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        // Closing without a result makes an awaited ShowDialog return its default.
        this.Close();
    }
}
