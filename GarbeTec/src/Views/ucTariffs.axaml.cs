/*
 * Shows tariffs of message type 1 from the HTTP service in a grid, and lets the user add or edit
 * one through a winTariffEdit dialog shown modal to parentW. The grid loads on first resize while
 * empty and on refresh, and a confirmed add or edit sends its data, then reloads.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeTec.Views;

public partial class ucTariffs : UserControl
{
    public ucTariffs() => InitializeComponent(true);
    public Window parentW { get; set; }

    public void LoadData()
    {
        // In the designer, or while logged out, nothing is requested and ItemsSource keeps its
        // value, so an empty grid retries on the next resize.
        if (!Avalonia.Controls.Design.IsDesignMode)
            if (DAO.HTTPUtils.booLoggedIn)
                dgTariffs.ItemsSource = DAO.HTTPUtils.GetRequest<List<Models.jsonTarif>>("tariffs").Where(x => x.msgtype.id == 1);
    }

    /// <summary>
    /// The first layout fetches the whole tariff list from the service; a later resize keeps it.
    /// </summary>
    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        if (dgTariffs.ItemsSource == null)
            LoadData();
    }
    private void btnRefresh_Click(object? sender, RoutedEventArgs e) => LoadData();
       

    private async void btnAdd_Click(object? sender, RoutedEventArgs e)
    {
        var w = new winTariffEdit() { dtstart = DateTime.Today };
        var result = await w.ShowDialog<string>(parentW);
        // Any result other than "OK" sends nothing.
        if (result == "OK")
        {
            // Telegram tariffs only are listed here (msgtype 1).
            DAO.HTTPUtils.PostRequest("tariffs", new { name = w.tarifname, unitId = w.unitId, opened = w.dtstart, serviceId = w.serviceId, msgtypeId = 1 });
            LoadData();
        }
    }

    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        var selected = dgTariffs.SelectedItem as Models.jsonTarif;
        if (selected == null)
            return;

        // The dialog is prefilled with the unit's name, while the request afterwards sends
        // w.unitId.
        var w = new winTariffEdit()
        {
            tarifname = selected.name,
            units = selected.unit?.name,
            dtstart = selected.opened,
            serviceId = selected.defService?.id
        };

        var result = await w.ShowDialog<string>(parentW);
        if (result == "OK")
        {
            // Unlike the add request, this sends no msgtypeId.
            DAO.HTTPUtils.PutRequest("tariffs/" + selected.id, new { name = w.tarifname, unitId = w.unitId, opened = w.dtstart, serviceId = w.serviceId });
            LoadData();
        }
    }
}
