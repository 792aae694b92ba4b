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
            // Skips the server request in the designer preview.
            if (Design.IsDesignMode)
                return;
            // When not logged in, the grid keeps the items it already shows.
            if (HTTPUtils.booLoggedIn)
                dgPostOffices.ItemsSource = HTTPUtils.GetRequest<List<jsonFGPlace>>("ref/fgPlaces/search", "");
        }

        /// <summary>
        /// This fires on first layout, so the list first loads here, and every later resize fetches
        /// it again.
        /// </summary>
        private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            LoadData();
        }

        private void Button_Click(object? sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private async void btnAdd_Click(object? sender, RoutedEventArgs e)
        {
            winPostOfficeEdit postOfficeEdit = new winPostOfficeEdit();
            await postOfficeEdit.ShowDialog(parentW);

        }

        private async void btnEdit_Click(object? sender, RoutedEventArgs e)
        {
            winPostOfficeEdit postOfficeEdit = new winPostOfficeEdit();
            // If no row is selected, null is passed.
            postOfficeEdit.SetFGPlace(dgPostOffices.SelectedItem as jsonFGPlace);
            await postOfficeEdit.ShowDialog(parentW);
        }
    }
}
