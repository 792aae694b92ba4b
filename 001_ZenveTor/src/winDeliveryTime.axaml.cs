using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winDeliveryTime : Window
{
    public winDeliveryTime()
    {
        InitializeComponent();
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        // Closes without a result, so a ShowDialog caller receives default.
        this.Close();
    }


}
