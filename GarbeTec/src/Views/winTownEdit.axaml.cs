/*
 * Dialog for editing one town record: each property reads or writes one control, so a caller fills
 * the properties, shows the window, then reads them back after it closes with "OK" or "Cancel".
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace GarbeTec.Views;

public partial class winTownEdit : Window
{
    public winTownEdit()
    {
        this.InitializeComponent();
    }

    public string townname
    {
        get { return txtName.Text; }
        set { txtName.Text = value; }
    }

    public string district
    {
        get { return txtDistrict.Text; }
        set { txtDistrict.Text = value; }
    }

    /// <summary>
    /// о, ц or г (lower case, as the server keeps it); the combo shows them in capitals.
    /// </summary>
    public string attr
    {
        // Null when nothing is selected; otherwise the item's text lowercased, so "Г" returns "г".
        get { return ((cmbAttr.SelectedItem as ComboBoxItem)?.Content as string)?.ToLower(); }
        // Empty clears the selection; otherwise the uppercased value's position in "ОЦГ" picks the
        // item, so "ц" selects index 1 and an unlisted letter gives -1.
        set { cmbAttr.SelectedIndex = string.IsNullOrEmpty(value) ? -1 : "ОЦГ".IndexOf(value.ToUpper()); }
    }

    public bool tg
    {
        get { return chkTg.IsChecked == true; }
        set { chkTg.IsChecked = value; }
    }

    public string trunkIndex
    {
        get { return txtTrunkIndex.Text; }
        set { txtTrunkIndex.Text = value; }
    }

    public string localIndex
    {
        get { return txtLocalIndex.Text; }
        set { txtLocalIndex.Text = value; }
    }

    public string note
    {
        get { return txtNote.Text; }
        set { txtNote.Text = value; }
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        // This string becomes the dialog's result for the awaiting caller.
        this.Close("Cancel");
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
        this.Close("OK");
    }
}
