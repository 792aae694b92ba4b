using Avalonia.Controls;
using Avalonia.Interactivity;
using System.Diagnostics;
using System;
using System.Text.Json;
using GarbeTec.DAO;
using GarbeTec.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia;
using System.Reactive;

namespace GarbeTec.Views;

public partial class ucTerritoryStruct : UserControl
{
    public ucTerritoryStruct()
    {
        InitializeComponent();
    }

    public Window parentW { get; set; }

    public void LoadData()
    {
        // Skips the server call in the designer preview and while logged out; the list then keeps
        // its previous items.
        if (!Avalonia.Controls.Design.IsDesignMode)
            if (HTTPUtils.booLoggedIn)
            {
                cmbTerritory.ItemsSource = HTTPUtils.GetRequest<List<jsonCountry>>("locations/countries", "");
            }
    }
    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        // Runs on every resize, including the first layout, so the country list is requested again
        // and replaced each time.
        LoadData();
    }
    private async void btnAdd_Click(object? sender, RoutedEventArgs e)
    {
        Window w = new winTerritoryStructEdit();
        // Needs parentW set before any click.
        var result = await w.ShowDialog<string>(parentW);
        if (result == "Add")
        {
        }
    }
    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        Window w = new winTerritoryStructEdit();
        var result = await w.ShowDialog<string>(parentW);
        if (result == "Exclude")
        {
        }
    }
    private void ComboBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        Debug.WriteLine((cmbTerritory.SelectedItem as jsonCountry)?.name);
        return;
    }
}
