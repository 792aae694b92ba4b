/*
 * Dialog for editing a formatting template's name, note and template text. The caller sets the
 * properties, shows the window and reads them back; OK closes it with the result "OK", and Cancel
 * closes it without a result.
 */
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class winFormattingTemplate : Window
{
    public winFormattingTemplate()
    {
        InitializeComponent();
    }

    /// <summary>
    /// These properties read and write the text boxes directly, so values set before showing appear
    /// in the fields.
    /// </summary>
    public string name { get => txtName.Text; set => txtName.Text = value; }
    public string note { get => txtNote.Text; set => txtNote.Text = value; }
    public string template { get => txtTemplate.Text; set => txtTemplate.Text = value; }

    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        Close("OK");
    }
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        Close();
    }
}
