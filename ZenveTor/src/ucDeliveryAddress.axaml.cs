/*
 * Lists the delivery addresses fetched from the server in a grid and lets the user add, edit,
 * refresh and delete them. Add and Edit open winDeliveryAddress as a modal dialog owned by
 * parentW. When the dialog returns "OK", Save copies its fields onto a DeliveryAddress and sends a
 * POST or a PUT. Delete asks Yes/No before sending a DELETE. Every change ends with LoadData, so
 * the grid is refilled from the server rather than patched locally.
 */
using System;
using System.Text.Json;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Controls.Presenters;
using Avalonia.Media;
using Avalonia.Threading;
using Avalonia.Layout;
using GarbeTec.DAO;
using ZenveTor.Models;
using System.Collections.Generic;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;

namespace ZenveTor;

public partial class ucDeliveryAddress : UserControl
{
    public ucDeliveryAddress()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Owner for the address dialogs; set it before Add or Edit is clicked, as ShowDialog needs a
    /// non-null owner.
    /// </summary>
    public Window parentW { get; set; }
    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Edit and Delete need a selected row.
        if (dgAddress.SelectedItem != null)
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
        // Skipped in the designer previewer and before login.
        if ((!Avalonia.Controls.Design.IsDesignMode) && (HTTPUtils.booLoggedIn))
        {
            // Each call replaces the grid's source with a new list from the server.
            dgAddress.ItemsSource = HTTPUtils.GetRequest<List<DeliveryAddress>>("media/deliveryAddresses");
        }
    }

    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Fires on every resize, including the first layout, which gives the initial load.
        LoadData();
    }

    private void btnRefresh_Click(object sender, RoutedEventArgs e)
    {
        LoadData();
    }

    private async  void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        var w = new winDeliveryAddress();
        // Any result other than "OK", such as closing the window, discards the dialog's values and
        // sends nothing.
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, new DeliveryAddress());
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        var a = dgAddress.SelectedItem as DeliveryAddress;
        // The dialog gets copies of the selected item's values, so cancelling leaves the selected
        // object unchanged.
        var w = new winDeliveryAddress { name = a.name, email = a.email, copy = a.copy, encoding = a.encoding, lineBreak = a.lineBreak, templateId = a.templateId, secondary = a.secondary,
            attachment = a.attachment, lineLength = a.lineLength, packSize = a.packSize, subject = a.subject, extension = a.extension, comment = a.comment, text = a.text };
        // Save receives the same selected object, so its id is kept and the change goes out as a
        // PUT.
        if (await w.ShowDialog<string>(parentW) == "OK")
            Save(w, a);
    }

    /// <summary>Creates the address (id 0) or updates it from the dialog, then reloads the list.</summary>
    private void Save(winDeliveryAddress w, DeliveryAddress a)
    {
        a.name = w.name; a.email = w.email; a.copy = w.copy; a.encoding = w.encoding; a.lineBreak = w.lineBreak; a.templateId = w.templateId; a.secondary = w.secondary;
        a.attachment = w.attachment; a.lineLength = w.lineLength; a.packSize = w.packSize; a.subject = w.subject; a.extension = w.extension; a.comment = w.comment; a.text = w.text;
        // Add passes a new DeliveryAddress, so it is POSTed to the collection; editing id 17 sends
        // a PUT to media/deliveryAddresses/17.
        if (a.id == 0) HTTPUtils.PostRequest("media/deliveryAddresses", a);
        else HTTPUtils.PutRequest("media/deliveryAddresses/" + a.id, a);
        LoadData();
    }

    private async void btnDelete_Click(object sender, RoutedEventArgs e)
    {
        var a = dgAddress.SelectedItem as DeliveryAddress;
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем адрес доставки " + a.name + "?", ButtonEnum.YesNo, Icon.Question);
        if (await box.ShowAsync() == ButtonResult.Yes)
        {
            // The DELETE is sent with a null body; the address is identified only by the id in the
            // path.
            HTTPUtils.DeleteRequest<DeliveryAddress>("media/deliveryAddresses/" + a.id, null);
            LoadData();
        }
    }
}
