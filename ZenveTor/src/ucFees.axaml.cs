/*
 * Manages the fees of advert tariffs through an HTTP API. LoadData fills the tariff list, and
 * choosing a tariff fetches that tariff's fees into the grid. The grid's selection enables the
 * edit and delete buttons. Add and edit open a winFees dialog owned by parentW, and Save writes
 * the result back to the server and reloads.
 */
using Avalonia.Controls;
using Avalonia;
using Avalonia.Interactivity;
using System;
using GarbeTec.DAO;
using System.Collections.Generic;
using GarbeTec.Models;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucFees : UserControl
{
    /// <summary>
    /// Owner window for the modal dialogs, so it must be set before add or edit is used.
    /// </summary>
    public Window parentW{ get; set; }
    
    public ucFees()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Edit and delete act on the selected fee, so they are enabled only while a row is selected.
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
        // Skipped in the designer and before login, so no request is sent then.
        if (!Avalonia.Controls.Design.IsDesignMode && HTTPUtils.booLoggedIn) {
            // The advert tariffs (message type 2); the chosen one stays chosen across reloads.
            var id = (tarifList.SelectedItem as jsonTarif)?.id;
            var tariffs = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs", "msgtypeId=2");
            tarifList.ItemsSource = tariffs;
            // Find gives the first tariff if none was chosen before, the one with the same id
            // otherwise, or null if that id is gone, leaving nothing selected.
            tarifList.SelectedItem = tariffs.Find(t => id == null || t.id == id);
        }
    }

    /// <summary>
    /// A deselection keeps the grid's current rows.
    /// </summary>
    private void tarifList_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        if (tarifList.SelectedItem is jsonTarif t)
            dgFees.ItemsSource = HTTPUtils.GetRequest<List<MediaFee>>("media/fees", "tariffId=" + t.id);
    }
    /// <summary>
    /// Every resize reloads the tariffs from the server.
    /// </summary>
    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
        LoadData();
    }
    
    private void btnRefresh_Click(object sender, RoutedEventArgs e) {
        LoadData();
    }
    
    private async void btnAdd_Click(object sender, RoutedEventArgs e) {
        winFees w = new winFees();
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, new MediaFee { tariffId = (int)(tarifList.SelectedItem as jsonTarif).id });
    }
    
    private async void btnEdit_Click(object sender, RoutedEventArgs e) {
        var f = dgFees.SelectedItem as MediaFee;
        // The dialog starts with the selected fee's values, and Save updates that same object, so
        // its nonzero id leads to a PUT.
        winFees w = new winFees { constant = f.constant, factor = f.factor, fee = f.fee, minUnits = f.minUnits, maxUnits = f.maxUnits, minMsgs = f.minMsgs, maxMsgs = f.maxMsgs,
            comment = f.comment, category = f.category, dateFrom = f.dateFrom, dateTo = f.dateTo };
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, f);
    }

    /// <summary>Creates the fee (id 0) or updates it from the dialog, then reloads the list.</summary>
    private void Save(winFees w, MediaFee f) {
        f.constant = w.constant; f.factor = w.factor; f.fee = w.fee; f.minUnits = w.minUnits; f.maxUnits = w.maxUnits; f.minMsgs = w.minMsgs; f.maxMsgs = w.maxMsgs;
        f.comment = w.comment; f.category = w.category; f.dateFrom = w.dateFrom; f.dateTo = w.dateTo;
        if (f.id == 0) HTTPUtils.PostRequest("media/fees", f);
        else HTTPUtils.PutRequest("media/fees/" + f.id, f);
        LoadData();
    }
    
    
    private async void btnDelete_Click(object sender, RoutedEventArgs e) {
        var f = dgFees.SelectedItem as MediaFee;
        // No leaves everything unchanged.
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем сбор " + f.comment + "?", ButtonEnum.YesNo, Icon.Question);
        if (await box.ShowAsync() == ButtonResult.Yes) {
            HTTPUtils.DeleteRequest<MediaFee>("media/fees/" + f.id, null);
            LoadData();
        }
    }
}
