using Avalonia.Controls;
using Avalonia.Interactivity;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace ZenveTor;

public partial class ucMassMediaContact : UserControl
{
    public ucMassMediaContact()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Owner window for the Add and Edit dialogs; the host must set it first.
    /// </summary>
    public Window? parentW { get; set; }
    
    private void DataGrid_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        // Edit and Delete start disabled in the markup and stay enabled only while a grid row is
        // selected.
        if (dgMassMediaContact.SelectedItem != null)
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
        // Returns early in the designer preview and before login.
        if (Avalonia.Controls.Design.IsDesignMode || 
            HTTPUtils.booLoggedIn == false) return;
    }

    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        LoadData();
    }

    private void btnRefresh_Click(object? sender, RoutedEventArgs e)
    {
        LoadData();
    }

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        Window w = new winMassMediaContact
        {
           
        };
        // The ! only silences the null warning; it does not supply an owner.
        await w.ShowDialog(this.parentW!);
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        Window w = new winMassMediaContact
        {
                        
        };
        await w.ShowDialog(this.parentW!);
    }

    private void btnDelete_Click(object sender, RoutedEventArgs e)
    {

    }
}
