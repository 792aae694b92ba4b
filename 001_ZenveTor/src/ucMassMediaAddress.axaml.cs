using Avalonia.Controls;
using Avalonia.Interactivity;

using GarbeTec.DAO;

namespace ZenveTor;
public partial class ucMassMediaAddress : UserControl
{
    public ucMassMediaAddress()
    {
        InitializeComponent();
    }

    public Window parentW { get; set; }
    /// <summary>
    /// Keeps Delete in step with the selection. The XAML starts it disabled, so it stays off until
    /// a row is picked.
    /// </summary>
    private void DataGrid_SelectionChanged(object sender,Avalonia.Controls.SelectionChangedEventArgs e)
    {
        if(dgMassMediaAddress.SelectedItem != null)
        {
            btnDelete.IsEnabled = true;
        } else
        {
            btnDelete.IsEnabled = false;
        }
    }
    public void LoadData()
    {
        // In design mode, or with no logged-in session, the grid is left untouched.
        if (!Avalonia.Controls.Design.IsDesignMode)
            if (HTTPUtils.booLoggedIn == true)
            {
            }
    }
    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        LoadData();
    }
    private void btnRefresh_Click(object sender, RoutedEventArgs e) => LoadData();

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
    }


    private void btnDelete_Click(object sender, RoutedEventArgs e) { }
}
