/*
 * An edit dialog for a pay phone. Its three properties read and write the text boxes directly. The
 * buttons close the dialog with "OK" or "Cancel" as the result that ShowDialog hands back to
 * whoever opened it.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace GarbeTec.Views;

public partial class winPayPhonesEdit : Window
{
    public winPayPhonesEdit()
    {
        InitializeComponent();
    }

    public string aonPhone
    {
        get => txtAonPhone.Text;
        set => txtAonPhone.Text = value;
    }

    public string payPhone
    {
        get => txtPayPhone.Text;
        set => txtPayPhone.Text = value;
    }

    public string note
    {
        get => txtNote.Text;
        set => txtNote.Text = value;
    }

    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        Close("OK");
    }

    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        Close("Cancel");
    }
}
