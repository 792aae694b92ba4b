using Avalonia.Controls;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winFees : Window
{
    public winFees()
    {
        // Loads the markup, which attaches btnCancel_Click to the Cancel button.
        InitializeComponent();
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
