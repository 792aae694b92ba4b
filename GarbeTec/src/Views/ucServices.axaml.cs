/*
 * Lets the user pick a tariff and narrow its services by one required category and any number of
 * optional service kinds. The first layout pass fills the tariff list from the HTTP API. Choosing
 * a tariff fetches that tariff's categories, services and optional kinds. After that, each
 * selection change reruns FilterServices over the cached tlxServices list, comparing service names
 * with the category and kind names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Avalonia.Controls;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec.Views;

public partial class ucServices : UserControl
{
    private List<KindReq> tlxCategory;
        
    /// <summary>
    /// Rebuilt on each tariff change from that tariff's services; FilterServices takes its
    /// displayed subsets from this list.
    /// </summary>
    private List<TlxService> tlxServices;
    private List<jsonSvcKind> tlxKindList;

    public ucServices()
    {
        InitializeComponent();
    }
    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Loads on the first layout only; a resize keeps the chosen tariff.
        if (cmbTarif.ItemsSource == null)
            LoadData();
    }   

    private void LoadData()
    {
        if (Avalonia.Controls.Design.IsDesignMode)
        {
            return;
        }
        // Only tariffs whose message type id is 1 are offered; Where is deferred, so the filter
        // runs when the combo box enumerates the result.
        cmbTarif.ItemsSource = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs").Where(x => x.msgtype.id == 1);
    }
 
    public void cmbTlxCategory_SelectionChanged(object sender, SelectionChangedEventArgs args)
    {
        if (cmbTlxCategory.SelectedItem != null)
        {
            FilterServices();
        }
    }

    private void cmbTarif_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (cmbTarif.SelectedItem != null)
        {        
            int? TarifId = (cmbTarif.SelectedItem as jsonTarif).id;
            // The required kinds of the tariff become the categories; FilterServices matches
            // service names against the selected category's name.
            cmbTlxCategory.ItemsSource = HTTPUtils.GetRequest<List<jsonKindReq>>("/bill/svckinds/tariff/" + TarifId + "/required");
            tlxServices = new List<TlxService>();

            List<jsonTlxService> ServiceList = HTTPUtils.GetRequest<List<jsonTlxService>>("/bill/services/tariff/" + TarifId);
            foreach (jsonTlxService js in ServiceList)
            {
                TlxService tlxSvc = new TlxService {
                    end_label = js.endLabel, name = js.name, start_label = js.startLabel, service_id = js.id
                };

                // Example: kinds with ids 3 and 7 give strkinds "3,7" and intKindList [3, 7].
                tlxSvc.strkinds = string.Join(",", js.svcKinds.Select(x => x.id));
                tlxSvc.intKindList = js.svcKinds.Select(x => x.id).ToList();
                tlxServices.Add(tlxSvc);
            }
            lbServices.ItemsSource = tlxServices;
            // Picking the first category gives FilterServices a category to match, since it
            // returns early while none is selected.
            cmbTlxCategory.SelectedIndex = 0;
            tlxKindList = HTTPUtils.GetRequest<List<jsonSvcKind>>("bill/svckinds/tariff/" + TarifId + "/optional");
            lbKindAvailable.ItemsSource = tlxKindList;

            FilterServices();
        }
    }

    private void lbKindAvailable_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        FilterServices();
    }

    private void FilterServices()
    {
        // A tariff with no required categories leaves the category unselected: all its services stay listed.
        if (cmbTlxCategory.SelectedItem == null)
            return;
        List<string> lsKinds = new List<string>();
        if (lbKindAvailable.SelectedItems.Count > 0)
        {
            foreach (var itm in lbKindAvailable.SelectedItems)
                lsKinds.Add((itm as jsonSvcKind).name);

            List<TlxService> alExactTlxTypeServices = new List<TlxService>();
            // A service must start with the category name and contain every selected kind name as
            // a substring. Example: category "A" with kinds "B" and "C" keeps "A B C" but drops "A
            // B".
            foreach (var item in tlxServices.Where(item => item.name.StartsWith((cmbTlxCategory.SelectedItem as jsonKindReq).name)))
            {
                int Count = lsKinds.Where(svckindName => item.name.Contains(svckindName)).Count();
                if (Count == lsKinds.Count)
                    alExactTlxTypeServices.Add(item);
            }
            lbServices.ItemsSource = alExactTlxTypeServices;
        }
        else
        {
            // With no optional kind selected, every service whose name starts with the category
            // name is shown.
            lbServices.ItemsSource =
                tlxServices.Where(x => x.name.StartsWith((cmbTlxCategory.SelectedItem as jsonKindReq).name));
        }

        Debug.WriteLine("lbServices.Items.Count: " + lbServices.Items.Count);
    }
}
