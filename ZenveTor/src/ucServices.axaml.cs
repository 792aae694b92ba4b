/*
 * Lists the media services of a chosen advert tariff and lets the user add, edit and delete them
 * through server requests. LoadData fetches the tariffs, and selecting a tariff fetches its
 * services into the grid, whose selection in turn enables edit and delete. Add and edit open a
 * winServices dialog owned by parentW, so parentW must be set before they run; Save then posts or
 * puts and reloads.
 */
using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using GarbeTec.DAO;
using System.Collections.Generic;
using GarbeTec.Models;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucServices : UserControl
{
    public ucServices()
    {
        InitializeComponent();
    }
    public Window parentW { get; set; }

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Edit and delete are enabled only while a row is selected, which lets their handlers cast
        // SelectedItem to a MediaService.
        if (dgServices.SelectedItem != null)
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
        if (Design.IsDesignMode)
            return;
        // Nothing loads until HTTPUtils reports a login.
        if (!HTTPUtils.booLoggedIn)
            return;
        // The advert tariffs (message type 2); the chosen one stays chosen across reloads.
        var id = (tarifList.SelectedItem as jsonTarif)?.id;
        var tariffs = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs", "msgtypeId=2");
        tarifList.ItemsSource = tariffs;
        // With no previous choice, the first tariff is selected; if the old id is no longer in the
        // list, nothing is selected and the grid keeps its earlier rows, since the selection
        // handler only loads for a tariff.
        tarifList.SelectedItem = tariffs.Find(t => id == null || t.id == id);
    }

    private void tarifList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (tarifList.SelectedItem is jsonTarif t)
            dgServices.ItemsSource = HTTPUtils.GetRequest<List<MediaService>>("media/services", "tariffId=" + t.id);
    }

    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Every size change refetches the tariffs and, through the new selection, the services.
        LoadData();
    }

    private void btnRefresh_Click(object sender, RoutedEventArgs e)
    {
        LoadData();
    }

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        var w = new winServices();
        // A new service has id 0, so Save posts it under the selected tariff.
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, new MediaService { tariffId = (int)(tarifList.SelectedItem as jsonTarif).id });
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        var s = dgServices.SelectedItem as MediaService;
        // The service is the grid's own row object, so Save changes its fields before sending
        // them.
        var w = new winServices { name = s.name, mark = s.mark };
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, s);
    }

    /// <summary>Creates the service (id 0) or updates it from the dialog, then reloads the list.</summary>
    private void Save(winServices w, MediaService s)
    {
        s.name = w.name; s.mark = w.mark;
        if (s.id == 0) HTTPUtils.PostRequest("media/services", s);
        else HTTPUtils.PutRequest("media/services/" + s.id, s);
        LoadData();
    }

    private async void btnDelete_Click(object sender, RoutedEventArgs e)
    {
        var s = dgServices.SelectedItem as MediaService;
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем услугу " + s.name + "?", ButtonEnum.YesNo, Icon.Question);
        if (await box.ShowAsync() == ButtonResult.Yes)
        {
            // The grid is refreshed only after the delete request returns.
            HTTPUtils.DeleteRequest<MediaService>("media/services/" + s.id, null);
            LoadData();
        }
    }
}
