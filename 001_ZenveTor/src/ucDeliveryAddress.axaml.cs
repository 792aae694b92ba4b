using System;
using System.Text.Json;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Controls.Presenters;
using Avalonia.Media;
using Avalonia.Threading;
using Avalonia.Layout;
using GarbeTec.DAO;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucDeliveryAddress : UserControl
{
    public ucDeliveryAddress()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Owner for the address dialogs; set it before Add or Edit is clicked, as ShowDialog needs a
    /// non-null owner.
    /// </summary>
    public Window parentW { get; set; }
    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Edit and Delete need a selected row.
        if (dgAddress.SelectedItem != null)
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
        // Skipped in the designer previewer and before login.
        if ((!Avalonia.Controls.Design.IsDesignMode) && (HTTPUtils.booLoggedIn))
        {
        }
    }

    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Fires on every resize, including the first layout, which gives the initial load.
        LoadData();
    }

    private void btnRefresh_Click(object sender, RoutedEventArgs e)
    {
        LoadData();
    }

    private async  void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        var w = new winDeliveryAddress();
        await w.ShowDialog(parentW);
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        var w = new winDeliveryAddress();
        await w.ShowDialog(parentW);

    }

    private void btnDelete_Click(object sender, RoutedEventArgs e)
    {

    }
}
