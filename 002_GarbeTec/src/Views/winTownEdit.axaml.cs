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

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close("Cancel");
    }

    /// <summary>
    /// Callers compare this result string; closing from the title bar returns null, not "Cancel".
    /// </summary>
    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
        this.Close("OK");
    }
}
