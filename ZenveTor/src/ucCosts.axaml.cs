/*
 * Lets a logged-in user browse and maintain costs in three linked levels: advert tariffs, the
 * services of the chosen tariff, and the costs of the chosen service. LoadData fills the tariff
 * list, and each selection handler fetches the next level through HTTPUtils, so one choice
 * cascades down to the grid. Add, edit and delete open a dialog or a confirmation box, send the
 * change over HTTP and then call LoadData again. The grid selection decides whether edit and
 * delete are enabled.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using System.Collections.Generic;
using GarbeTec.DAO;
using GarbeTec.Models;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucCosts : UserControl
{
    public ucCosts()
    {
        InitializeComponent();
    }

    public Window parentW { get; set; }

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (dgCosts.SelectedItem != null)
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
        // Nothing loads in the designer or before login.
        if (!Design.IsDesignMode)
        {
            if (GarbeTec.DAO.HTTPUtils.booLoggedIn)
            {
                // The advert tariffs (message type 2); the chosen one stays chosen across reloads.
                var id = (tarifList.SelectedItem as jsonTarif)?.id;
                var tariffs = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs", "msgtypeId=2");
                tarifList.ItemsSource = tariffs;
                // With no earlier choice the predicate is true for all, so the first tariff is
                // picked; if the earlier id is absent, Find returns null and nothing is selected.
                tarifList.SelectedItem = tariffs.Find(t => id == null || t.id == id);
            }
        }
    }

    private void tarifList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Replacing the tariff list can raise this with no selection, which is ignored here.
        if (tarifList.SelectedItem is not jsonTarif t) return;
        // The tariff's services; the chosen one stays chosen across reloads.
        var id = (servicesList.SelectedItem as MediaService)?.id;
        var services = HTTPUtils.GetRequest<List<MediaService>>("media/services", "tariffId=" + t.id);
        servicesList.ItemsSource = services;
        // If the earlier service is absent, the fallback picks the first service; on an empty list
        // both Find calls give null.
        servicesList.SelectedItem = services.Find(s => id == null || s.id == id) ?? services.Find(s => true);
    }

    private void servicesList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (servicesList.SelectedItem is MediaService s)
            dgCosts.ItemsSource = HTTPUtils.GetRequest<List<MediaCost>>("media/costs", "serviceId=" + s.id);
    }

    /// <summary>
    /// Runs on every resize, so LoadData may repeat many times and must tolerate reloading.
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
        var w = new winCosts();
        // parentW must be set before this click; the dialog needs an owner window and blocks it
        // until closed.
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, new MediaCost { serviceId = (servicesList.SelectedItem as MediaService).id });
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        var c = dgCosts.SelectedItem as MediaCost;
        // The dialog opens prefilled from the selected cost; c changes only after OK, so Cancel
        // leaves the grid row as it was.
        var w = new winCosts { constant = c.constant, factor = c.factor, fee = c.fee, minUnits = c.minUnits, maxUnits = c.maxUnits, minMsgs = c.minMsgs, maxMsgs = c.maxMsgs,
            comment = c.comment, category = c.category, dateFrom = c.dateFrom, dateTo = c.dateTo };
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, c);
    }

    /// <summary>Creates the cost (id 0) or updates it from the dialog, then reloads the list.</summary>
    private void Save(winCosts w, MediaCost c)
    {
        c.constant = w.constant; c.factor = w.factor; c.fee = w.fee; c.minUnits = w.minUnits; c.maxUnits = w.maxUnits; c.minMsgs = w.minMsgs; c.maxMsgs = w.maxMsgs;
        c.comment = w.comment; c.category = w.category; c.dateFrom = w.dateFrom; c.dateTo = w.dateTo;
        // New costs go to the collection path, existing ones to their own id path.
        if (c.id == 0) HTTPUtils.PostRequest("media/costs", c);
        else HTTPUtils.PutRequest("media/costs/" + c.id, c);
        LoadData();
    }

    private async void btnDelete_Click(object sender, RoutedEventArgs e)
    {
        var c = dgCosts.SelectedItem as MediaCost;
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем стоимость " + c.comment + "?", ButtonEnum.YesNo, Icon.Question);
        if (await box.ShowAsync() == ButtonResult.Yes)
        {
            // The delete request is sent only after Yes, and the list reloads so the removed row
            // disappears.
            HTTPUtils.DeleteRequest<MediaCost>("media/costs/" + c.id, null);
            LoadData();
        }
    }
}
