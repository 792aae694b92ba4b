/*
 * Shows media outlets and the rubrics of the selected outlet, fetched through HTTPUtils, and lets
 * the user add, edit or delete rubrics. LoadData fills the outlet list, and selecting an outlet
 * makes mediaList_SelectionChanged load that outlet's rubrics into the grid. Add and edit open
 * winMassMediaRubrics modally over parentW, and Save posts or puts the rubric. Save and delete
 * both end by calling LoadData.
 */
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
using System.Collections.Generic;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;



namespace ZenveTor
{
    public partial class ucMassMediaRubrics : UserControl
    {
        /// <summary>
        /// Owner window for the rubric dialogs opened by add and edit.
        /// </summary>
        public Window parentW { get; set; }
       

        public ucMassMediaRubrics()
        {
            InitializeComponent();
        }

        private void DataGrid_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {

            // The edit and delete handlers read the selected rubric without a null check, so their
            // buttons are enabled only while a row is selected.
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
            // Skips the HTTP calls when the control is shown in the designer.
            if (!Design.IsDesignMode)
            {
                if (HTTPUtils.booLoggedIn)
                {
                    // The chosen outlet stays chosen across reloads; at the start the first one is.
                    var id = (mediaList.SelectedItem as MassMedia)?.id;
                    var media = HTTPUtils.GetRequest<List<MassMedia>>("media/outlets");
                    mediaList.ItemsSource = media;
                    // If the id is null, Find returns the first outlet. Otherwise it returns the
                    // outlet with the same id, or null if that outlet is no longer listed.
                    mediaList.SelectedItem = media.Find(m => id == null || m.id == id);
                }
            }
        }

        private void mediaList_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            // When the selection becomes null, the grid keeps the rubrics it already shows.
            if (mediaList.SelectedItem is MassMedia m)
                dgMassMediaRubric.ItemsSource = HTTPUtils.GetRequest<List<MassMediaRubric>>("media/outlets/rubrics", "outletId=" + m.id);
        }



        //--------------------------------------------------------------
        private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            // Every size change reloads the outlets from the server.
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
            // Any dialog result other than "OK" discards the input.
            if (await w.ShowDialog<string>(parentW) == "OK")
                Save(w, new MassMediaRubric { outletId = (mediaList.SelectedItem as MassMedia).id });
        }


        //--------------------------------------------------------------
        private async void btnEdit_Click(object? sender, RoutedEventArgs e)
        {
            var r = dgMassMediaRubric.SelectedItem as MassMediaRubric;
            var w = new winMassMediaRubrics { name = r.name, mark = r.mark, rubricId = r.rubricId };
            if (await w.ShowDialog<string>(parentW) == "OK")
                Save(w, r);
        }


        //--------------------------------------------------------------
        // Creates the rubric (id 0) or updates it from the dialog, then reloads the list.
        private void Save(winMassMediaRubrics w, MassMediaRubric r)
        {
            r.name = w.name; r.mark = w.mark; r.rubricId = w.rubricId;
            if (r.id == 0) HTTPUtils.PostRequest("media/outlets/rubrics", r);
            else HTTPUtils.PutRequest("media/outlets/rubrics/" + r.id, r);
            LoadData();
        }


        //--------------------------------------------------------------
        private async void btnDelete_Click(object? sender, RoutedEventArgs e)
        {
            var r = dgMassMediaRubric.SelectedItem as MassMediaRubric;
            var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем рубрику " + r.name + "?", ButtonEnum.YesNo, Icon.Question);
            if (await box.ShowAsync() == ButtonResult.Yes)
            {
                // Sends the DELETE with no body and reloads only when the user answers Yes.
                HTTPUtils.DeleteRequest<MassMediaRubric>("media/outlets/rubrics/" + r.id, null);
                LoadData();
            }
        }
    }
}
