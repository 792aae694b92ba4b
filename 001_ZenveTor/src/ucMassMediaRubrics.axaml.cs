using System;
using System.Text.Json;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using GarbeTec.DAO;
using GarbeTec;



namespace ZenveTor
{
    public partial class ucMassMediaRubrics : UserControl
    {
        public Window parentW { get; set; }
       

        public ucMassMediaRubrics()
        {
            InitializeComponent();
        }

        private void DataGrid_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {

            // Edit and delete both act on the selected row, so they stay enabled only while a row
            // is selected. The XAML starts them disabled to match.
            if (dgMassMediaRubric.SelectedItem is not null)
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

        //--------------------------------------------------------------
        public void LoadData()
        {
            // Skips loading in the designer previewer.
            if (!Design.IsDesignMode)
            {
                // Loading only proceeds for a logged-in session.
                if (HTTPUtils.booLoggedIn)
                {
                    
                }
            }
        }



        //--------------------------------------------------------------
        private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            // Loading runs on every resize, not only at startup or on Refresh.
            LoadData();
        }


        //--------------------------------------------------------------
        private void btnRefresh_Click(object? sender, RoutedEventArgs e)
        {
            LoadData();
        }


        //--------------------------------------------------------------
        private async void btnAdd_Click(object? sender, RoutedEventArgs e)
        {
            var w = new winMassMediaRubrics();
            // The host must set parentW before Add or Edit is clicked, because ShowDialog makes
            // the dialog modal to that window.
            await w.ShowDialog(parentW);
            
        }


        //--------------------------------------------------------------
        private async void btnEdit_Click(object? sender, RoutedEventArgs e)
        {
            var w = new winMassMediaRubrics();
            await w.ShowDialog(parentW);
        }


        //--------------------------------------------------------------
        private void btnDelete_Click(object? sender, RoutedEventArgs e)
        {
            
        }
    }
}
