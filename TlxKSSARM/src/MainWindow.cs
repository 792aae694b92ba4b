/*
 * Shows a login dialog when the window opens and, after a successful login, fills the filter
 * controls with reference lists fetched over HTTP. getArchiveItems then turns the current filter
 * choices into a query string and requests matching messages. Each list gets an extra first entry
 * with a null id, and index 0 is read as "no filter", so Window_Opened must have run before any
 * query is built. Some list instances are bound to several combo boxes at once.
 */
using Avalonia.Controls;
using GarbeTec.DAO;
using System.Collections.Generic;
using GarbeTec.Models;
using GarbeTec.Views;
using Avalonia.Data;
using Avalonia.Controls.Models.TreeDataGrid;
using System;
using Avalonia.Interactivity;
using Avalonia.Controls.Primitives;
using System.Diagnostics;

namespace TlxKSSARM.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Async void event handler: awaiting the modal dialog makes the code below run only after
        /// the dialog has closed.
        /// </summary>
        private async void Window_Opened(object? sender, EventArgs e)
        {
            AuthWindow w = new AuthWindow();
            await w.ShowDialog(this);
            // The dialog's loggedin flag decides the outcome; if it is false the main window
            // closes and no lists are loaded.
            if (!w.loggedin)
            {
                Close();
            }
            else
            {
                // Both dates default to today, so getArchiveItems can read SelectedDate.Value
                // without a null check as long as the user leaves a date set.
                dt1.SelectedDate = DateTime.Today;
                dt2.SelectedDate = DateTime.Today;
                List<jsonMsgState> msgstates = HTTPUtils.GetRequest<List<jsonMsgState>>("states", "");
                // The placeholder is inserted at index 0 with a null id, so every real entry moves
                // down by one position.
                msgstates.Insert(0, new jsonMsgState()
                {
                    id = null,
                    archive = false,
                    name = "Все состояния"
                });
                cmbState.ItemsSource = msgstates;
                cmbState.SelectedIndex = 0;

                // The same list object backs both state combo boxes, so changing its contents
                // affects both.
                cmbStateCopies.ItemsSource = msgstates;
                cmbStateCopies.SelectedIndex = 0;


                List<jsonTarif> tariflist = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs", "");
                tariflist.Insert(0, new jsonTarif()
                {
                    id = null,
                    name = "Все тарифы",
                });
                cmbTariff.ItemsSource = tariflist;
                cmbTariff.SelectedIndex = 0;

                List<jsonRegion> regionlist = HTTPUtils.GetRequest<List<jsonRegion>>("locations/regions", "");
                regionlist.Insert(0, new jsonRegion() 
                { 
                    id = null,
                    name = "Все регионы",
                });
                cmbRegion.ItemsSource = regionlist;
                cmbRegion.SelectedIndex = 0;

                // One region list instance is bound to seven combo boxes; only cmbRegion feeds
                // getArchiveItems.
                cmbRegionReceipt.ItemsSource = regionlist;
                cmbRegionReceipt.SelectedIndex = 0;

                cmbRegionCopies.ItemsSource = regionlist;
                cmbRegionCopies.SelectedIndex = 0;

                cmbRegionCopyAuto.ItemsSource = regionlist;
                cmbRegionCopyAuto.SelectedIndex = 0;

                cmbRegionCopyOut.ItemsSource = regionlist;
                cmbRegionCopyOut.SelectedIndex = 0;

                cmbRegionZU.ItemsSource = regionlist;
                cmbRegionZU.SelectedIndex = 0;
                cmbRegionOutgoingReceipts.ItemsSource = regionlist;
                cmbRegionOutgoingReceipts.SelectedIndex = 0;

                List<jsonFGPlace> fgplaceList = HTTPUtils.GetRequest<List<jsonFGPlace>>("ref/fgPlaces/search", "");
                fgplaceList.Insert(0, new jsonFGPlace() 
                { 
                    id = null,
                    name = "Все почтовые отделения",
                });
                cmbFGPlaces.ItemsSource = fgplaceList;
                cmbFGPlaces.SelectedIndex = 0;
                
            }
        }

        public MsgListRequestResult getArchiveItems()
        {
            // Dates are written with dots and the four-digit year first, and both bounds are
            // always sent.
            string urlparams = "dateFrom=" + dt1.SelectedDate.Value.ToString("yyyy.MM.dd") + "&dateTo=" + dt2.SelectedDate.Value.ToString("yyyy.MM.dd");
            // Each filter is appended only when something other than the placeholder is chosen.
            if (cmbTariff.SelectedIndex != 0) urlparams += "&tariffId=" + (cmbTariff.SelectedItem as jsonTarif).id.ToString();
            if (cmbState.SelectedIndex != 0) urlparams += "&stateId=" + (cmbState.SelectedItem as jsonMsgState).id.ToString();
            // Input-mask characters are stripped, so "(123) 456-78_90" becomes "1234567890"; an
            // all-blank mask gives "" and the filter is skipped.
            string phn = txtPhone.Text.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("_", "");
            if (phn != "") 
                urlparams += "&payPhone=" + phn;
            if (cmbPlace.SelectedIndex > 0)
                urlparams += "&receiveId=" + cmbPlace.SelectedIndex.ToString(); // index равен id
            if (cmbFGPlaces.SelectedIndex > 0)
                urlparams += "&fgPlaceId=" + (cmbFGPlaces.SelectedItem as jsonFGPlace).id.ToString();
            if (cmbRegion.SelectedIndex > 0)
                urlparams += "&regionId=" + (cmbRegion.SelectedItem as jsonRegion).id.ToString();
            // The page size is fixed at 100 results per request.
            urlparams += "&size=100";

            Debug.WriteLine(urlparams);

            return HTTPUtils.GetRequest<MsgListRequestResult>("messages", urlparams);
            
        }
    }
}
