/*
 * A modal dialog for entering a delivery day, time and note. Callers set and read the three
 * properties, and OK closes with the string "OK" as the dialog result.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winDeliveryTime : Window
{
    public winDeliveryTime()
    {
        InitializeComponent();
        cmbDay.ItemsSource = winMassMediaTiming.Days;
    }

    /// <summary>
    /// Returns null when no day is selected, because of the `as` cast.
    /// </summary>
    public string day { get => cmbDay.SelectedItem as string; set => cmbDay.SelectedItem = value; }
    public string time { get => txtTime.Text; set => txtTime.Text = value; }
    public string note { get => txtNote.Text; set => txtNote.Text = value; }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
        Close("OK");
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        // Closes without a result, so a ShowDialog caller receives default.
        this.Close();
    }


}
