/*
 * Lets a user see and change which items make up a territory. The territory list is fetched over
 * HTTP only when logged in and outside the designer, and choosing a territory fetches its items
 * into the grid. Both buttons open the same edit dialog over parentW; the items chosen there are
 * posted to the selected territory, marked excluded or not, and then the grid is fetched again.
 */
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

    /// <summary>
    /// Owner window that both edit dialogs are shown over.
    /// </summary>
    public Window parentW { get; set; }

    public void LoadData()
    {
        if (!Avalonia.Controls.Design.IsDesignMode)
            if (HTTPUtils.booLoggedIn)
            {
                cmbTerritory.ItemsSource = HTTPUtils.GetRequest<List<jsonTerritory>>("ref/territories", "");
            }
    }
    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        // Loads on the first layout only, so a resize keeps the chosen territory.
        if (cmbTerritory.ItemsSource == null)
            LoadData();
    }
    private async void btnAdd_Click(object? sender, RoutedEventArgs e)
    {
        var w = new winTerritoryStructEdit();
        var result = await w.ShowDialog<string>(parentW);
        // Only the "Add" result saves, with excluded false; any other result saves nothing.
        if (result == "Add")
            SaveItems(w, false);
    }
    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        var w = new winTerritoryStructEdit();
        var result = await w.ShowDialog<string>(parentW);
        // This button saves only on "Exclude", posting the chosen items with excluded set to true.
        if (result == "Exclude")
            SaveItems(w, true);
    }
    /// <summary>
    /// Adds the names chosen in the dialog to the selected territory, then shows its composition again.
    /// </summary>
    private void SaveItems(winTerritoryStructEdit w, bool excluded)
    {
        foreach (var item in w.ChosenItems())
        {
            // Every posted item takes the id of the territory selected when saving.
            item.territoryId = (cmbTerritory.SelectedItem as jsonTerritory).id;
            item.excluded = excluded;
            HTTPUtils.PostRequest("ref/territoryItems", item);
        }
        // Called directly to refetch the grid; the handler reads only the combo box, so null
        // arguments are enough.
        ComboBox_SelectionChanged(null, null);
    }
    private void ComboBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        // Replacing the list also raises this with nothing selected.
        if (cmbTerritory.SelectedItem is jsonTerritory t)
            dgStructure.ItemsSource = HTTPUtils.GetRequest<List<jsonTerritoryItem>>("ref/territoryItems", "territoryId=" + t.id);
    }
}
