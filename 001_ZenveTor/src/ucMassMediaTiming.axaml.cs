using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;

namespace ZenveTor;

public partial class ucMassMediaTiming : UserControl
{
    public ucMassMediaTiming()
    {
        InitializeComponent();
    }

    public Window parentW { get; set; }

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Edit and Delete act on the selected row, so both stay enabled only while a row is
        // selected.
        if (dgMassMediaTiming.SelectedItem != null)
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
        // Skips loading in the designer previewer and until the user has logged in.
        if (!Design.IsDesignMode)
            if (GarbeTec.DAO.HTTPUtils.booLoggedIn)
            {
            }
    }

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
        Window w = new winMassMediaTiming();
        // The dialog is modal to parentW, so parentW must be set before Add is clicked.
        await w.ShowDialog(parentW);
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        Window w = new winMassMediaTiming();
        await w.ShowDialog(parentW);
    }

    private void btnDelete_Click(object sender, RoutedEventArgs e)
    {
    }
}
