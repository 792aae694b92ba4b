/*
 * Fills two combo boxes from HTTP lookups. On first layout it loads tariffs, and choosing a tariff
 * loads that tariff's optional service kinds into the second box.
 */
using Avalonia.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using Avalonia.Input;
using MsBox.Avalonia.Enums;
using GarbeTec.DAO;
using GarbeTec.Models;
using MsBox.Avalonia;
using Avalonia.Interactivity;

namespace GarbeTec.Views;

public partial class ucKindsCost : UserControl
{
    public ucKindsCost()
    {
        InitializeComponent();
    }

    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Loads on the first layout only, so a resize keeps the chosen tariff; only those with
        // msgtype id 1 are listed.
        if (Design.IsDesignMode || cmbKindsTariff.ItemsSource != null) return;
        // GetRequest runs once here, but Where is deferred, so the filter is re-applied whenever
        // the combo box enumerates its items.
        cmbKindsTariff.ItemsSource = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs").Where(x => x.msgtype.id == 1);
    }

    private void cmbKindsTariff_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // The designer preview makes no request.
        if (Design.IsDesignMode) return;
        // A cleared tariff selection also clears the kinds list, so it never shows kinds from the
        // previous tariff.
        if (cmbKindsTariff.SelectedItem != null)
            cmbKinds.ItemsSource =
                HTTPUtils.GetRequest<List<jsonSvcKind>>(
                    "/bill/svckinds/tariff/" + (cmbKindsTariff.SelectedItem as jsonTarif).id + "/optional");
        else
            cmbKinds.ItemsSource = null;
    }
}
