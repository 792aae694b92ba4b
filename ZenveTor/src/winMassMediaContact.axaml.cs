/*
 * Dialog window that exposes four text boxes as string properties, so a caller can prefill contact
 * details and read them back after closing.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace ZenveTor;

public partial class winMassMediaContact : Window
{
    public winMassMediaContact()
    {
        InitializeComponent();
    }

    /// <summary>
    /// These properties hold no state of their own and pass straight through to the text boxes.
    /// </summary>
    public string phone1 { get => mediaPhone1.Text; set => mediaPhone1.Text = value; }
    public string phone2 { get => mediaPhone2.Text; set => mediaPhone2.Text = value; }
    public string fio { get => mediaFIO.Text; set => mediaFIO.Text = value; }
    public string email { get => mediaEmail.Text; set => mediaEmail.Text = value; }

    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        // The caller tells confirmation apart by this "OK" result.
        Close("OK");
    }

    /// <summary>
    /// Bound by name from the XAML Click attribute; renaming breaks it.
    /// </summary>
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        // Closes without a result value, so the caller sees no "OK".
        Close();
    }
}
