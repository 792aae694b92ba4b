using Avalonia.Controls;
using Avalonia;
using Avalonia.Interactivity;
using System;
using GarbeTec.DAO;

namespace ZenveTor;

public partial class ucFees : UserControl
{
    public Window parentW{ get; set; }
    
    public ucFees()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Edit and Delete act on the selected fee row, so they are enabled only while a row is
    /// selected.
    /// </summary>
    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        if (dgFees.SelectedItem != null) {
            btnDelete.IsEnabled = true;
            btnEdit.IsEnabled = true;
        } else {
            btnDelete.IsEnabled = false;
            btnEdit.IsEnabled = false;
        }
    }

    public void LoadData() {
        // Skipped in the designer preview and before login.
        if (!Avalonia.Controls.Design.IsDesignMode && HTTPUtils.booLoggedIn) {

        }
    }
    /// <summary>
    /// Wired to SizeChanged in the markup, so the first layout and every later resize reload the
    /// data.
    /// </summary>
    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
        LoadData();
    }
    
    private void btnRefresh_Click(object sender, RoutedEventArgs e) {
        LoadData();
    }
    
    private async void btnAdd_Click(object sender, RoutedEventArgs e) {
        winFees w = new winFees();
        await w.ShowDialog(parentW);
    }
    
    private async void btnEdit_Click(object sender, RoutedEventArgs e) {
        winFees w = new winFees();
        await w.ShowDialog(parentW);
    }
    
    
    private void btnDelete_Click(object sender, RoutedEventArgs e) {
        
    }
}
