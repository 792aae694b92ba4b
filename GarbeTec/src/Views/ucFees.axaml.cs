/*
 * Fills the tariff combo box from a "tariffs" HTTP request, keeping only tariffs whose message
 * type id is 1, and writes any failure to debug output.
 */
using System;
using Avalonia.Controls;
using GarbeTec.DAO;
using System.Diagnostics;
using System.Linq;

namespace GarbeTec.Views;

public partial class ucFees : UserControl
{
    public ucFees()
    {
        InitializeComponent();
    }

    private void UserControl_SizeChanged(object? sender, Avalonia.Controls.SizeChangedEventArgs e)
    {
        if (cmbKindsTariff.ItemsSource != null)
            return;
        try
        {
            // Runs on the first layout only, so a resize keeps the chosen tariff.
            cmbKindsTariff.ItemsSource = HTTPUtils.GetRequest<System.Collections.Generic.List<Models.jsonTarif>>("tariffs", "").Where( x => x.msgtype.id == 1 );
        }
        catch (Exception ex)
        {
            // ItemsSource stays null after a failure, so the next size change tries the request
            // again.
            Debug.WriteLine(ex.ToString());
        }
    }
}
