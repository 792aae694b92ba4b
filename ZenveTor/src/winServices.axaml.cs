/*
 * Dialog that edits a service's name and mark in two text boxes and closes with the result "OK" on
 * confirm.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winServices : Window
{
    public winServices()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Reads and writes the text box directly, so values set before showing appear in the dialog.
    /// </summary>
    public string name { get => serviceName.Text; set => serviceName.Text = value; }
    public string mark { get => serviceMark.Text; set => serviceMark.Text = value; }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
        Close("OK");
    }
    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        // Closing without a result makes an awaited ShowDialog return its default.
        this.Close();
    }
}
