using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace ZenveTor;

public partial class ucCosts : UserControl
{
    public ucCosts()
    {
        InitializeComponent();
    }

    public Window parentW { get; set; }

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (dgCosts.SelectedItem != null)
        {
            btnDelete.IsEnabled = true;
            btnEdit.IsEnabled = true;
        }
        else
        {
            btnDelete.IsEnabled = false;
            btnEdit.IsEnabled = false;
        }
    }

    public void LoadData()
    {
        // Nothing loads in the designer or before login.
        if (!Design.IsDesignMode)
        {
            if (GarbeTec.DAO.HTTPUtils.booLoggedIn)
            {
                
            }
        }
    }

    /// <summary>
    /// Runs on every resize, so LoadData may repeat many times and must tolerate reloading.
    /// </summary>
    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        LoadData();
    }

    private void btnRefresh_Click(object sender, RoutedEventArgs e)
    {
        LoadData();
    }

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        Window w = new winCosts();
        // parentW must be set before this click; the dialog needs an owner window and blocks it
        // until closed.
        await w.ShowDialog(parentW);
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        Window w = new winCosts();
        await w.ShowDialog(parentW);
    }

    private void btnDelete_Click(object sender, RoutedEventArgs e)
    {

    }
}
