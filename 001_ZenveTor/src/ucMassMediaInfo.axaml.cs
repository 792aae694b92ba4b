using Avalonia.Controls;
using GarbeTec.DAO;
using System;

namespace ZenveTor;

public partial class ucMassMediaInfo : UserControl
{
    public ucMassMediaInfo()
    {
        InitializeComponent();
    }

    public Window? parentW{ get; set; }
    /// <summary>
    /// Edit and Delete start disabled in the markup and stay enabled only while a row is selected.
    /// </summary>
    private void DataGrid_SelectionChanged(object? sender, Avalonia.Controls.SelectionChangedEventArgs e)
    {
        if(dgMassMediaInfo.SelectedItem != null)
        {
            btnDelete.IsEnabled = true;
            btnEdit.IsEnabled   = true;
        }
        else
        {
            btnDelete.IsEnabled = false;
            btnEdit.IsEnabled   = false;
        }
    }
    public void LoadData()
    {
        if(!Avalonia.Controls.Design.IsDesignMode && HTTPUtils.booLoggedIn) { }
    }
    private void UserControl_SizeChanged(object? sender, Avalonia.Controls.SizeChangedEventArgs e)
    {
        // Runs on every resize, including the first layout, so data is reloaded each time the
        // control's size changes.
        LoadData();
    }
    private void btnRefresh_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e) => LoadData();
    private async void btnAdd_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        Window w = new winMassMediaInfo();
        // parentW must be set before Add or Edit is clicked, as it becomes the dialog's owner.
        await w.ShowDialog(parentW);
    }

    private async void btnEdit_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        Window w = new winMassMediaInfo();
        await w.ShowDialog(parentW);
    }

    private void btnDelete_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
    }
}
