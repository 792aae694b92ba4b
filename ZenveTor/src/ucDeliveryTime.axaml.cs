/*
 * Lists the delivery times of a chosen delivery address and lets the user add, edit and delete
 * them over HTTP. LoadData fetches the addresses and keeps the earlier choice. Choosing an address
 * fetches its times into dgTimes. Add and Edit open winDeliveryTime as a dialog over parentW, and
 * on "OK" Save copies its fields back, sends them and reloads. Delete asks for confirmation first.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using System;


using GarbeTec.DAO;
using System.Text.Json;
using System.Net.Http.Json;
using System.Collections.Generic;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;
namespace ZenveTor
{
    public partial class ucDeliveryTime : UserControl
    {
        public ucDeliveryTime()
        {
            InitializeComponent();
        }

        public Window parentW { get; set; }

        /// <summary>
        /// Edit and Delete are enabled only while a time row is selected, so their handlers read
        /// dgTimes.SelectedItem without a null check.
        /// </summary>
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dgTimes.SelectedItem != null)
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
            // Skips the HTTP calls in the designer preview.
            if (!Avalonia.Controls.Design.IsDesignMode)
            {
                if (HTTPUtils.booLoggedIn)
                {
                    // The delivery addresses; the chosen one stays chosen across reloads.
                    var id = (addressList.SelectedItem as DeliveryAddress)?.id;
                    var addresses = HTTPUtils.GetRequest<List<DeliveryAddress>>("media/deliveryAddresses");
                    addressList.ItemsSource = addresses;
                    // With no earlier choice (id null) the first address is picked; otherwise the
                    // one with the same id, or none if it is gone. The new list holds new objects,
                    // so a match still changes the selection and addressList_SelectionChanged
                    // refetches the times.
                    addressList.SelectedItem = addresses.Find(a => id == null || a.id == id);
                }
            }

        }

        private void addressList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no address selected, the grid keeps its previous rows.
            if (addressList.SelectedItem is DeliveryAddress a)
                dgTimes.ItemsSource = HTTPUtils.GetRequest<List<DeliveryTime>>("media/deliveryTimes", "deliveryAddressId=" + a.id);
        }

        /// <summary>
        /// Every size change of the control reloads from the server.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            LoadData();
        }

        private void btnRefresh_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            LoadData();
        }

        private async void btnAdd_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            var w = new winDeliveryTime();
            // The new DeliveryTime keeps the default id 0, so Save posts it under the selected
            // address.
            if (await w.ShowDialog<string>(parentW) == "OK")
                Save(w, new DeliveryTime { deliveryAddressId = (addressList.SelectedItem as DeliveryAddress).id });
        }

        private async void btnEdit_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            var t = dgTimes.SelectedItem as DeliveryTime;
            // The dialog starts with the selected row's values; Save writes the results back into
            // that same object.
            var w = new winDeliveryTime { day = t.day, time = t.time, note = t.note };
            if (await w.ShowDialog<string>(parentW) == "OK")
                Save(w, t);
        }

        /// <summary>Creates the send time (id 0) or updates it from the dialog, then reloads the list.</summary>
        private void Save(winDeliveryTime w, DeliveryTime t)
        {
            t.day = w.day; t.time = w.time; t.note = w.note;
            if (t.id == 0) HTTPUtils.PostRequest("media/deliveryTimes", t);
            else HTTPUtils.PutRequest("media/deliveryTimes/" + t.id, t);
            LoadData();
        }

        private async void btnDelete_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            var t = dgTimes.SelectedItem as DeliveryTime;
            var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем время доставки " + t.day + " " + t.time + "?", ButtonEnum.YesNo, Icon.Question);
            if (await box.ShowAsync() == ButtonResult.Yes)
            {
                HTTPUtils.DeleteRequest<DeliveryTime>("media/deliveryTimes/" + t.id, null);
                LoadData();
            }
        }
    }
}
