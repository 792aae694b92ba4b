/*
 * Manages formatting templates per delivery address over HTTP: LoadData fetches the addresses, and
 * choosing an address fills the template grid from the server. Add and Edit open
 * winFormattingTemplate as a dialog over parentW, and an "OK" result goes through Save, which
 * posts or puts the template and then reloads. Delete asks for confirmation first. All reloads go
 * through LoadData, which also runs on every size change and on Refresh.
 */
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
using System.Collections.Generic;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucFormattingTemplates : UserControl
{
    public ucFormattingTemplates()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Owner window for the dialogs; it is passed to ShowDialog when adding or editing.
    /// </summary>
    public Window? parentW { get; set; }

    private void DataGrid_SelectionChanged(object? sender,
        SelectionChangedEventArgs e)
    {
        // Edit and Delete read the selected template, so they stay enabled only while one is
        // selected.
        if (dgTemplates.SelectedItem != null)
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
        if (Design.IsDesignMode) return;
        if (HTTPUtils.booLoggedIn)
        {
            // The delivery addresses; the chosen one stays chosen across reloads.
            var id = (addressList.SelectedItem as DeliveryAddress)?.id;
            var addresses = HTTPUtils.GetRequest<List<DeliveryAddress>>("media/deliveryAddresses");
            addressList.ItemsSource = addresses;
            // With no earlier choice the predicate matches every address, so the first one is
            // chosen; if the earlier id is gone, Find returns null and nothing is selected.
            // Setting the selection raises addressList_SelectionChanged, which reloads the
            // templates.
            addressList.SelectedItem = addresses.Find(a => id == null || a.id == id);
        }
    }

    private void addressList_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if (addressList.SelectedItem is DeliveryAddress a)
            dgTemplates.ItemsSource = HTTPUtils.GetRequest<List<FormattingTemplate>>("media/templates", "deliveryAddressId=" + a.id);
    }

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

        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, new FormattingTemplate { deliveryAddressId = (addressList.SelectedItem as DeliveryAddress).id });
    }

    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        var t = dgTemplates.SelectedItem as FormattingTemplate;
        var w = new winFormattingTemplate { name = t.name, note = t.note, template = t.template };

        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, t);
    }

    /// <summary>Creates the template (id 0) or updates it from the dialog, then reloads the list.</summary>
    private void Save(winFormattingTemplate w, FormattingTemplate t)
    {
        // The dialog values are copied into t itself, so in an edit the grid's own item changes
        // before the request is sent.
        t.name = w.name; t.note = w.note; t.template = w.template;
        if (t.id == 0) HTTPUtils.PostRequest("media/templates", t);
        else HTTPUtils.PutRequest("media/templates/" + t.id, t);
        LoadData();
    }

    private async void btnDelete_Click(object? sender, RoutedEventArgs e)
    {
        var t = dgTemplates.SelectedItem as FormattingTemplate;
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем шаблон " + t.name + "?", ButtonEnum.YesNo, Icon.Question);
        if (await box.ShowAsync() == ButtonResult.Yes)
        {
            HTTPUtils.DeleteRequest<FormattingTemplate>("media/templates/" + t.id, null);
            LoadData();
        }
    }
}
