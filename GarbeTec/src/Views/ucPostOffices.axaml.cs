/*
 * Shows post-office places fetched from the server in a grid and lets the user add or edit one in
 * a modal dialog that uses parentW as its owner. Loading happens only outside the designer and
 * only after HTTPUtils reports a login. After a confirmed add or edit, the record is sent and the
 * whole list is fetched again.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using System;
using System.Collections.Generic;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec.Views
{
    public partial class ucPostOffices : UserControl
    {
        public ucPostOffices()
        {
            InitializeComponent();
        }
        public Window parentW { get; set; } //родительское окно
        public void LoadData()
        {
            if (Design.IsDesignMode)
                return;
            // When not logged in, ItemsSource keeps its old value; on the first load it stays
            // null, so the next resize tries again.
            if (HTTPUtils.booLoggedIn)
                dgPostOffices.ItemsSource = HTTPUtils.GetRequest<List<jsonFGPlace>>("ref/fgPlaces/search", "");
        }

        /// <summary>
        /// This fires on first layout, so the list first loads here; a later resize keeps it.
        /// </summary>
        private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            if (dgPostOffices.ItemsSource == null)
                LoadData();
        }

        private void Button_Click(object? sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private async void btnAdd_Click(object? sender, RoutedEventArgs e)
        {
            winPostOfficeEdit postOfficeEdit = new winPostOfficeEdit();
            // Only the exact result "OK" sends anything; any other close leaves the server
            // untouched.
            if (await postOfficeEdit.ShowDialog<string>(parentW) == "OK")
            {
                HTTPUtils.PostRequest("ref/fgPlaces", postOfficeEdit.GetFGPlace());
                LoadData();
            }
        }

        private async void btnEdit_Click(object? sender, RoutedEventArgs e)
        {
            winPostOfficeEdit postOfficeEdit = new winPostOfficeEdit();
            // Edit is enabled only while a row is selected.
            postOfficeEdit.SetFGPlace(dgPostOffices.SelectedItem as jsonFGPlace);
            if (await postOfficeEdit.ShowDialog<string>(parentW) == "OK")
            {
                var p = postOfficeEdit.GetFGPlace();
                // The URL takes the id from the dialog's place, so id 7 becomes "ref/fgPlaces/7".
                HTTPUtils.PutRequest("ref/fgPlaces/" + p.id, p);
                LoadData();
            }
        }

        private void dgPostOffices_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            btnEdit.IsEnabled = dgPostOffices.SelectedItem != null;
        }
    }
}
