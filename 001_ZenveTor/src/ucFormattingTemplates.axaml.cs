using Avalonia;
using Avalonia.Controls;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace ZenveTor;

public partial class ucFormattingTemplates : UserControl
{
    public ucFormattingTemplates()
    {
        InitializeComponent();
    }

    public Window? parentW { get; set; }

    private void DataGrid_SelectionChanged(object? sender,
        SelectionChangedEventArgs e)
    {
        // Edit and Delete stay enabled only while a row is selected.
        if (dgTimes.SelectedItem != null)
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
        // Skip in the designer previewer so login state and data access are never touched there.
        if (Design.IsDesignMode) return;
        if (HTTPUtils.booLoggedIn)
        {
        }
    }

    /// <summary>
    /// Runs on every size change, including the first layout, so data loads when the control first
    /// appears and again on each resize.
    /// </summary>
    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        LoadData();
    }

    private void btnRefresh_Click(object? sender, RoutedEventArgs e)
    {
        LoadData();
    }
    
    private async void btnAdd_Click(object? sender, RoutedEventArgs e)
    {
        var w = new winFormattingTemplate();

        // Modal to parentW, which the host must set first.
        await w.ShowDialog(parentW);
    }

    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        var w = new winFormattingTemplate();

        await w.ShowDialog(parentW);
    }

    private void btnDelete_Click(object? sender, RoutedEventArgs e)
    {
    }
}
