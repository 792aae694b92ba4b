using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using System;


using GarbeTec.DAO;
using System.Text.Json;
using System.Net.Http.Json;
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
        /// Edit and Delete act on the selected row, so they are enabled only while one exists.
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
            // Skipped while the previewer builds the control, so the designer does not reach the
            // sign-in check.
            if (!Avalonia.Controls.Design.IsDesignMode)
            {
                if (HTTPUtils.booLoggedIn)
                {
                }
            }

        }

        /// <summary>
        /// This runs LoadData on every resize, not just the first layout, so reloading must be safe
        /// to repeat.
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
            Window w = new winDeliveryTime();
            // parentW must be set by the host before Add is pressed; the dialog is modal to it.
            await w.ShowDialog(parentW);
        }

        private async void btnEdit_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            Window w = new winDeliveryTime();
            await w.ShowDialog(parentW);
        }

        private void btnDelete_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {

        }
    }
}
