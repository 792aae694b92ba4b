/*
 * Lets the user pick a town and exposes its id in intSelectedId after the window closes. On
 * opening, it fetches the country list over HTTP, selects a default country and, if a name was
 * passed in, lists towns matching that name. Choosing a country fills the province combo from that
 * country's cached refProvinces without another request, and Find lists the towns of the chosen
 * province. OK, or a double tap on a row, stores the chosen town's id, while Cancel resets it to
 * 0.
 */
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Interactivity;
using Avalonia.Input;
using Avalonia;
using System;
using System.Linq;
using Avalonia.Markup.Xaml;
using System.Collections.Generic;
using TeltaLin.DAO;
using TeltaLin.Models.json;
using System.Text.Json;
using System.Collections.Concurrent;
using TeltaLin.Models;

namespace TeltaLin.Views;

public partial class TownSelectorWindow : Window
{
    /// <summary>
    /// Zero means nothing was chosen; it stays 0 unless OK runs with a row selected.
    /// </summary>
    public int intSelectedId { get; set; } = 0;
    private string _like_name = "";

    public TownSelectorWindow()
    {
    }

    /// <summary>
    /// Filled on open; the country handler searches this list, so it must be loaded first.
    /// </summary>
    private List<jsonCountry> countries = new List<jsonCountry>();

    public TownSelectorWindow(string like_name)
    {
        InitializeComponent();
        _like_name = like_name;
    }


    public void TownSelectorWindow_opened(object sender, EventArgs e)
    {
        if (!Avalonia.Controls.Design.IsDesignMode)
        {
            try
            {
                countries = HTTPUtils.GetRequest<List<jsonCountry>>("locations/countries");
                cmbCountryList.ItemsSource = countries;
                // Россия по умолчанию
                cmbCountryList.SelectedItem = countries.Find(x => x.name == "Россия");
                
                // An empty name skips the initial search; otherwise the name is appended unencoded
                // to the query.
                if (_like_name != "")
                    dgPlaces.ItemsSource = HTTPUtils.GetRequest<List<jsonTown>>("locations/towns", "name=" + _like_name);
            }
            catch (Exception ex)
            {
                InfoWindow.ShowError(this, ex);
            }

        }
    }

    public void cmbCountryList_selectionchanged(object sender, SelectionChangedEventArgs args)
    {
        if (!Avalonia.Controls.Design.IsDesignMode)
        {
            cmbProvinceList.ItemsSource = countries.First(x => x.id == (cmbCountryList.SelectedItem as jsonCountry).id).refProvinces;
            // Selecting the first province fires the province handler, which then resets the
            // region combo.
            cmbProvinceList.SelectedIndex = 0;
        }
    }

    public void cmbProvinceList_selectionchanged(object sender, SelectionChangedEventArgs args)
    {
        if (!Avalonia.Controls.Design.IsDesignMode)
        {
            // Replacing the province list can leave nothing selected, so the region reset is
            // skipped then.
            if (cmbProvinceList.SelectedItem != null)
                cmbRegionList.SelectedIndex = 0;
        }
    }

    public void btnFind_click(object sender, RoutedEventArgs args)
    {
        // With no province selected there is nothing to search by.
        if (cmbProvinceList.SelectedItem is not jsonProvince province)
            return;
        try
        {
            dgPlaces.ItemsSource = HTTPUtils.GetRequest<List<jsonTown>>("locations/towns", "provinceId=" + province.id.ToString());
        }
        catch (Exception ex)
        {
            InfoWindow.ShowError(this, ex);
        }

    }


    public void btnOK_click(object sender, RoutedEventArgs args)
    {
        // With no row selected the window stays open.
        if (dgPlaces.SelectedItem is not jsonTown town)
            return;

        intSelectedId = town.id;

        Close();
    }

    public void btnCancel_click(object sender, RoutedEventArgs args)
    {
        intSelectedId = 0;

        Close();
    }

    private void DataGrid_DoubleTapped(object sender, TappedEventArgs e)
    {
        // двойной клик выбирает город
        btnOK_click(sender, null);
    }
}
