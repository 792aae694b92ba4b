/*
 * Shows the outlets fetched from the server and, for the selected outlet, its timing records in a
 * grid, which the user can add, edit and delete through a dialog. LoadData refetches the outlets.
 * Because the new list holds new objects, re-selecting an outlet fires mediaList_SelectionChanged,
 * which refetches that outlet's timings. Every add, edit or delete sends its request and then
 * calls LoadData.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.Collections.Generic;
using GarbeTec.DAO;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucMassMediaTiming : UserControl
{
    public ucMassMediaTiming()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Owner window for the dialogs and must be set before Add or Edit is clicked.
    /// </summary>
    public Window parentW { get; set; }

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Edit and Delete stay enabled only while a row is selected, so their handlers can read
        // SelectedItem without a null check.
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
        // In the designer or when logged out nothing is fetched and the current lists stay as they
        // are.
        if (!Design.IsDesignMode)
            if (GarbeTec.DAO.HTTPUtils.booLoggedIn)
            {
                // The chosen outlet stays chosen across reloads; at the start the first one is.
                var id = (mediaList.SelectedItem as MassMedia)?.id;
                var media = HTTPUtils.GetRequest<List<MassMedia>>("media/outlets");
                mediaList.ItemsSource = media;
                // With no earlier selection, id is null and Find returns the first outlet. If the
                // earlier id is no longer in the list, Find returns null and no outlet is
                // selected.
                mediaList.SelectedItem = media.Find(m => id == null || m.id == id);
            }
    }

    private void mediaList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (mediaList.SelectedItem is MassMedia m)
            dgMassMediaTiming.ItemsSource = HTTPUtils.GetRequest<List<MassMediaTiming>>("media/outlets/timings", "outletId=" + m.id);
    }

    /// <summary>
    /// Any size change refetches everything from the server.
    /// </summary>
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
        var w = new winMassMediaTiming();
        // Only an "OK" result saves; any other close discards the dialog input.
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, new MassMediaTiming { outletId = (mediaList.SelectedItem as MassMedia).id });
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        var t = dgMassMediaTiming.SelectedItem as MassMediaTiming;
        // The dialog is filled from the selected row, and the row changes only after the user
        // confirms.
        var w = new winMassMediaTiming { dateFrom = t.dateFrom, dateTo = t.dateTo, dayFrom = t.dayFrom, dayTo = t.dayTo,
            blockAt = t.blockAt, forbidAt = t.forbidAt, note = t.note };
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, t);
    }

    /// <summary>Creates the timing (id 0) or updates it from the dialog, then reloads the list.</summary>
    private void Save(winMassMediaTiming w, MassMediaTiming t)
    {
        t.dateFrom = w.dateFrom; t.dateTo = w.dateTo; t.dayFrom = w.dayFrom; t.dayTo = w.dayTo;
        t.blockAt = w.blockAt; t.forbidAt = w.forbidAt; t.note = w.note;
        // Id 0 marks a record not yet on the server, so it is posted; otherwise it is put to its
        // own address.
        if (t.id == 0) HTTPUtils.PostRequest("media/outlets/timings", t);
        else HTTPUtils.PutRequest("media/outlets/timings/" + t.id, t);
        LoadData();
    }

    private async void btnDelete_Click(object sender, RoutedEventArgs e)
    {
        var t = dgMassMediaTiming.SelectedItem as MassMediaTiming;
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем время выхода " + t.dayFrom + " - " + t.dayTo + "?", ButtonEnum.YesNo, Icon.Question);
        if (await box.ShowAsync() == ButtonResult.Yes)
        {
            HTTPUtils.DeleteRequest<MassMediaTiming>("media/outlets/timings/" + t.id, null);
            LoadData();
        }
    }
}
