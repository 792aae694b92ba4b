/*
 * Shows territories from the server in a grid and lets the user add or edit them in a modal
 * window. Data loads only outside the designer and after login. Add and edit both fetch the tariff
 * list, show the dialog over parentW and, on an "OK" result, send the name and tariff id, then
 * reload the grid.
 */
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Interactivity;
using MsBox.Avalonia;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec.Views;

public partial class ucTerritory : UserControl
{
    /// <summary>
    /// Owner window for the edit dialogs; set it before add or edit is clicked.
    /// </summary>
    public Window parentW { get; set; }

    public ucTerritory()
    {
        InitializeComponent();
    }

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (dgTerritories.SelectedItem is not null)
        {
            btnEdit.IsEnabled = true;
            btnDelete.IsEnabled = true;
        }
        else
        {
            btnEdit.IsEnabled = false;
            btnDelete.IsEnabled = false;
        }
    }

    public void LoadData()
    {
        if (!Avalonia.Controls.Design.IsDesignMode && HTTPUtils.booLoggedIn)
            dgTerritories.ItemsSource = HTTPUtils.GetRequest<List<jsonTerritory>>("ref/territories", "");
    }


    /// <summary>
    /// Each resize retries loading while ItemsSource is still null.
    /// </summary>
    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (dgTerritories.ItemsSource == null)
            LoadData();
    }

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        var w = new winTerritoryEdit();
        w.TariffList = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs", "");

        var result = await w.ShowDialog<string>(parentW);
        if (result == "OK")
        {
            HTTPUtils.PostRequest("ref/territories", new { name = w.territoryName, tariffId = w.SelectedTariff?.id });
            LoadData();
        }
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        var w = new winTerritoryEdit();
        w.TariffList = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs", "");
        var selected = dgTerritories.SelectedItem as jsonTerritory;
        w.territoryName = selected.name;
        // Find returns null when no tariff id matches, so the request then sends a null tariffId.
        w.SelectedTariff = w.TariffList.Find(x => x.id == selected.tariffId);

        var result = await w.ShowDialog<string>(parentW);
        if (result == "OK")
        {
            // The territory id goes in the path; the body carries only the edited fields.
            HTTPUtils.PutRequest("ref/territories/" + selected.id, new { name = w.territoryName, tariffId = w.SelectedTariff?.id });
            LoadData();
        }
    }
}
