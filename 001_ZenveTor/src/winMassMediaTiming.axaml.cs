using Avalonia.Controls;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winMassMediaTiming : Window
{
    public winMassMediaTiming()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Wired from the XAML Click attribute; closes without setting any dialog result.
    /// </summary>
    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
