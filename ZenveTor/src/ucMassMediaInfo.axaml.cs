/*
 * Shows the outlet list from the "media/outlets" endpoint in a data grid and lets the user add,
 * edit or delete outlets. Add and Edit open a modal winMassMediaInfo dialog owned by parentW, and
 * only an "OK" result reaches Save. Delete asks for a Yes/No confirmation first. Every change is
 * followed by LoadData, so the grid is refetched rather than patched locally.
 */
using Avalonia.Controls;
using GarbeTec.DAO;
using System;
using System.Collections.Generic;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucMassMediaInfo : UserControl
{
    public ucMassMediaInfo()
    {
        InitializeComponent();
    }

    public Window? parentW{ get; set; }
    private void DataGrid_SelectionChanged(object? sender, Avalonia.Controls.SelectionChangedEventArgs e)
    {
        // Edit and Delete read SelectedItem, so they are usable only while a row is selected.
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
        // In the designer or before login, nothing is requested and the grid keeps whatever it
        // already shows.
        if(!Avalonia.Controls.Design.IsDesignMode && HTTPUtils.booLoggedIn)
            dgMassMediaInfo.ItemsSource = HTTPUtils.GetRequest<List<MassMedia>>("media/outlets");
    }
    private void UserControl_SizeChanged(object? sender, Avalonia.Controls.SizeChangedEventArgs e)
    {
        // Every size change triggers a fresh request, not just the first layout.
        LoadData();
    }
    private void btnRefresh_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e) => LoadData();
    private async void btnAdd_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        var w = new winMassMediaInfo();
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, new MassMedia());
    }

    private async void btnEdit_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        var m = dgMassMediaInfo.SelectedItem as MassMedia;
        // The dialog is prefilled from the selected outlet, so the user edits its current values.
        var w = new winMassMediaInfo { name = m.name, screenName = m.screenName, legalName = m.legalName, tariffId = m.tariffId,
            regionId = m.regionId, outCount = m.outCount, vat = m.vat, note = m.note };
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, m);
    }

    /// <summary>Creates the outlet (id 0) or updates it from the dialog, then reloads the list.</summary>
    private void Save(winMassMediaInfo w, MassMedia m)
    {
        // On edit, m is the grid's own item, so these assignments change the row object even
        // before the request is sent.
        m.name = w.name; m.screenName = w.screenName; m.legalName = w.legalName; m.tariffId = w.tariffId;
        m.regionId = w.regionId; m.outCount = w.outCount; m.vat = w.vat; m.note = w.note;
        if (m.id == 0) HTTPUtils.PostRequest("media/outlets", m);
        else HTTPUtils.PutRequest("media/outlets/" + m.id, m);
        LoadData();
    }

    private async void btnDelete_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        var m = dgMassMediaInfo.SelectedItem as MassMedia;
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем издание " + m.name + "?", ButtonEnum.YesNo, Icon.Question);
        if (await box.ShowAsync() == ButtonResult.Yes)
        {
            // The delete request sends no body, only the outlet id in the path.
            HTTPUtils.DeleteRequest<MassMedia>("media/outlets/" + m.id, null);
            LoadData();
        }
    }
}
