/*
 * Lists pay phone reference records from the server in a grid and lets the user add or edit one
 * through a modal dialog. The list loads when the control is sized and the grid has no items yet.
 * Add and Edit both open winPayPhonesEdit with parentW as owner. On an "OK" result they send the
 * dialog's three values by POST or PUT, then reload the whole list.
 */
using System;
using System.Collections.Generic;
using GarbeTec.DAO;
using Avalonia.Controls;
using Avalonia.Interactivity;
using GarbeTec.Models;

namespace GarbeTec.Views
{
    public partial class ucPayPhones : UserControl
    {
        public ucPayPhones()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Owner for the edit dialogs; set it before Add or Edit is clicked, because a modal dialog
        /// needs an owner window.
        /// </summary>
        public Window parentW { get; set; }

        public void LoadData()
        {
            // The designer previewer makes no request, and nothing is fetched before login.
            if (!Design.IsDesignMode && HTTPUtils.booLoggedIn)
                dgPayPhones.ItemsSource = HTTPUtils.GetRequest<List<jsonPayPhone>>("ref/payPhones", "");
        }

        private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            // This acts as a first load, because later size changes do nothing while the grid has
            // a source.
            if (dgPayPhones.ItemsSource == null)
                LoadData();
        }

        private void dgPayPhones_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            // Edit stays disabled without a selection because btnEdit_Click reads its fields from
            // the selected row.
            btnEdit.IsEnabled = dgPayPhones.SelectedItem != null;
        }

        private async void btnAdd_Click(object? sender, RoutedEventArgs e)
        {
            var w = new winPayPhonesEdit();

            // The result is null when the dialog closes without returning a value.
            var res = await w.ShowDialog<string>(parentW);
            if (res == "OK")
                {
                    HTTPUtils.PostRequest("ref/payPhones", new { aonPhone = w.aonPhone, payPhone = w.payPhone, note = w.note });
                    // Reloading shows the server's list rather than adding the row locally.
                    LoadData();
                }
        }

        private async void btnEdit_Click(object? sender, RoutedEventArgs e)
        {
            var selected = dgPayPhones.SelectedItem as jsonPayPhone;
            // The dialog starts with the selected row's values.
            var w = new winPayPhonesEdit() { aonPhone = selected.aonPhone, payPhone = selected.payPhone, note = selected.note };
            var res = await w.ShowDialog<string>(parentW);
            if (res == "OK")
                {
                    // The id comes from the row, not the dialog, so id 7 gives the path
                    // "ref/payPhones/7".
                    HTTPUtils.PutRequest("ref/payPhones/" + selected.id, new { aonPhone = w.aonPhone, payPhone = w.payPhone, note = w.note });
                    LoadData();
                }
        }

    }
}
