/*
 * Avalonia dialog that exposes its three text boxes as string properties and closes with "OK" or
 * "Cancel" as the dialog result, so a caller can fill the fields, show the dialog, then read them
 * back.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Semi.Avalonia;

namespace GarbeTec.Views;

public partial class winProvinceEdit : Window
{
    public winProvinceEdit()
    {
        // Must run first; the properties below read and write these loaded controls.
        InitializeComponent();
    }
    
    public string provName
    {
        get => txtName.Text;
        set => txtName.Text = value;
    }

    public string provNamePrint
    {
        get => txtNamePrint.Text;
        set => txtNamePrint.Text = value;
    }

    /// <summary>
    /// Raw text, never parsed here; the caller saves a non-number as 0.
    /// </summary>
    public string timeDiff
    {
        get => txtTimeDiff.Text;
        set => txtTimeDiff.Text = value;
    }

    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        // This string becomes the ShowDialog result the caller checks.
        Close("OK");
    }

    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        Close("Cancel");
    }
}
