using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using GarbeTec.DAO;

namespace ZenveTor;

public partial class ucServices : UserControl
{
    public ucServices()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Owner of the edit dialog; the host window must set it before Add or Edit is clicked.
    /// </summary>
    public Window parentW { get; set; }

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Edit and Delete act on the selected row, so they stay off without one.
        if (dgServices.SelectedItem != null)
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
        if (Design.IsDesignMode)
            return;
        if (!HTTPUtils.booLoggedIn)
            return;
    }

    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Runs on every resize, so LoadData must stay cheap and safe to repeat.
        LoadData();
    }

    private void btnRefresh_Click(object sender, RoutedEventArgs e)
    {
        LoadData();
    }

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        var w = new winServices();
        await w.ShowDialog(parentW);
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        var w = new winServices();
        await w.ShowDialog(parentW);
    }

    private void btnDelete_Click(object sender, RoutedEventArgs e)
    {
        
    }
}
