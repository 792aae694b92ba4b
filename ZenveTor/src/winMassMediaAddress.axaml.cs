/*
 * Dialog that edits one name, exposed through the name property.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winMassMediaAddress : Window
{
    public winMassMediaAddress()
    {
        InitializeComponent();
    }

    public string name { get => txtName.Text; set => txtName.Text = value; }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
        // The string "OK" is the dialog result; Cancel closes without one, so an awaited
        // ShowDialog returns null.
        Close("OK");
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
