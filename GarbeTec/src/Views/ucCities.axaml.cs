/*
 * Lets the user choose a country, then one of its provinces, and shows that province's towns in a
 * grid fetched over HTTP; towns are added and edited through a modal dialog. Countries load on the
 * control's first size change, each country supplies its own provinces, and picking a province
 * requests its towns by id. After a successful add or edit, the province handler runs again to
 * reload the grid. The grid's selection enables or disables the Edit and Delete buttons.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.Templates;
using System.Collections.Generic;

using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec.Views;

public partial class ucCities : UserControl
{
    public ucCities()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Owner window for the town dialogs; it must be set before Add or Edit is clicked.
    /// </summary>
    public Window parentW { get; set; }

    private void btnRefresh_Click(object? sender, RoutedEventArgs e)
    {
        // The province handler ignores its arguments, so this reloads the towns of the current
        // province.
        cmbProvince_SelectionChanged(null, null);
    }


    private void cmbCountry_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if (this.cmbCountry.SelectedItem != null)
        {
            // Provinces come from the selected country object without a request; this handler does
            // not clear the town grid.
            this.cmbProvince.ItemsSource = (cmbCountry.SelectedItem as jsonCountry).refProvinces;
        }
    }

    private void cmbProvince_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if (this.cmbProvince.SelectedItem != null)
            this.dgCities.ItemsSource =
                HTTPUtils.GetRequest<List<jsonTown>>(
                    "locations/towns/" + (cmbProvince.SelectedItem as jsonProvince).id.ToString());
    }

    /// <summary>
    /// Loads the countries on the first layout only, so a resize keeps the chosen country,
    /// province and towns.
    /// </summary>
    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        if (cmbCountry.ItemsSource == null)
            LoadData();
    }

    private void LoadData()
    {
        // Cleared first so that in design mode, where no request is sent, the combo stays empty.
        cmbCountry.ItemsSource = null;

        if (!Design.IsDesignMode)
            this.cmbCountry.ItemsSource = HTTPUtils.GetRequest<List<jsonCountry>>("locations/countries");


        dgCities.ItemsSource = null;
    }


    private async void btnAdd_Click(object? sender, RoutedEventArgs e)
    {
        var w = new winTownEdit();

        var result = await w.ShowDialog<string>(this.parentW);

        // Only an "OK" result writes to the server; any other result leaves the data unchanged.
        if (result == "OK")
        {
            // tg is sent as 1 or 0, and the province id comes from the current province selection.
            HTTPUtils.PostRequest("locations/towns", new { provinceId = (cmbProvince.SelectedItem as jsonProvince).id, name = w.townname,
                district = w.district, attr = w.attr, tg = w.tg ? 1 : 0, trunkIndex = w.trunkIndex, localIndex = w.localIndex, note = w.note });
            btnRefresh_Click(null, null);
        }
    }

    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        var selected = dgCities.SelectedItem as jsonTown;

        // The dialog is prefilled from the selected row; tg 1 maps to true, and any other value
        // maps to false.
        var w = new winTownEdit
        {
            townname = selected.name, district = selected.district, attr = selected.attr, tg = selected.tg == 1,
            trunkIndex = selected.trunkIndex, localIndex = selected.localIndex, note = selected.note
        };

        var result = await w.ShowDialog<string>(this.parentW);

        if (result == "OK")
        {
            // The town id goes in the URL path, and the body carries no province id.
            HTTPUtils.PutRequest("locations/towns/" + selected.id, new { name = w.townname,
                district = w.district, attr = w.attr, tg = w.tg ? 1 : 0, trunkIndex = w.trunkIndex, localIndex = w.localIndex, note = w.note });
            btnRefresh_Click(null, null);
        }
    }

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Edit relies on this, since it reads the selected row without a null check.
        if (this.dgCities.SelectedItem != null)
        {
            this.btnEdit.IsEnabled = true;
            this.btnDelete.IsEnabled = true;
        }
        else
        {
            this.btnEdit.IsEnabled = false;
            this.btnDelete.IsEnabled = false;
        }
    }
}
