/*
 * Lists countries fetched over HTTP in a combo box and shows the chosen country's provinces in a
 * grid, with add, edit and delete sent as HTTP requests. Data loads on the first size change. Add
 * and edit open a winProvinceEdit dialog owned by parentW. Every confirmed change reloads the
 * countries and restores the previous country index, which refills the grid through the combo's
 * selection handler.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using System;
using System.Collections.Generic;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec.Views;

public partial class ucProvince : UserControl
{
    public ucProvince()
    {
        InitializeComponent();
    }


    /// <summary>
    /// Owner window for the edit dialogs; add and edit pass it to ShowDialog.
    /// </summary>
    public Window parentW { get; set; }

    private void cmbCountry_SelectionChanged(object sender, Avalonia.Controls.SelectionChangedEventArgs e)
    {
        // The grid shows the country's own refProvinces list; a null selection leaves the grid
        // unchanged.
        if (cmbCountry.SelectedItem != null)
            dgProvince.ItemsSource = (cmbCountry.SelectedItem as jsonCountry).refProvinces;
    }

    private void UserControl_SizeChanged(object sender, Avalonia.Controls.SizeChangedEventArgs e)
    {
        // Loads on the first layout only; a resize keeps the chosen country and its provinces.
        if (cmbCountry.ItemsSource == null)
            LoadData();
    }

    void LoadData()
    {
        cmbCountry.ItemsSource = null;
        // In the designer no request is sent, so the combo stays empty.
        if (!Avalonia.Controls.Design.IsDesignMode)
            cmbCountry.ItemsSource = HTTPUtils.GetRequest<List<jsonCountry>>("locations/countries", "");

        // The grid stays empty until a country is selected again.
        dgProvince.ItemsSource = null;
    }

    private void btnRefresh_Click(object? sender, RoutedEventArgs e)
    {
        // The index is kept rather than the item, because reloading creates new country objects;
        // setting it back fires the combo's SelectionChanged and refills the grid.
        var s = cmbCountry.SelectedIndex;
        LoadData();
        cmbCountry.SelectedIndex = s;
    }

    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        var selected = dgProvince.SelectedItem as jsonProvince;
        // A null timeDiff is passed to the dialog as null text.
        var w = new winProvinceEdit() { provName = selected.name, provNamePrint = selected.namePrint, timeDiff = selected.timeDiff?.ToString() };
        var result = await w.ShowDialog<string>(parentW);
        if (result == "OK")
        {
            // Text that is not an integer is sent as 0, e.g. "3" gives 3 and "abc" gives 0.
            HTTPUtils.PutRequest("locations/provinces/" + selected.id, new { name = w.provName, namePrint = w.provNamePrint, timeDiff = int.TryParse(w.timeDiff, out var td) ? td : 0 });
            btnRefresh_Click(null, null);
        }
    }

    private async void btnAdd_Click(object? sender, RoutedEventArgs e)
    {
        var w = new winProvinceEdit();
        var result = await w.ShowDialog<string>(parentW);
        if (result == "OK")
        {
            // The new province belongs to the currently selected country.
            HTTPUtils.PostRequest("locations/provinces", new { countryId = (cmbCountry.SelectedItem as jsonCountry).id, name = w.provName, namePrint = w.provNamePrint, timeDiff = int.TryParse(w.timeDiff, out var td) ? td : 0 });
            btnRefresh_Click(null, null);
        }
    }

    private async void btnDelete_Click(object? sender, RoutedEventArgs e)
    {
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем область " + (dgProvince.SelectedItem as jsonProvince).name + "?",
            ButtonEnum.YesNo, MsBox.Avalonia.Enums.Icon.Question, Avalonia.Controls.WindowStartupLocation.CenterScreen);
        var ret = await box.ShowAsync();
        if (ret == ButtonResult.Yes)
        {
            HTTPUtils.DeleteRequest<jsonProvince>("locations/provinces/" + (dgProvince.SelectedItem as jsonProvince).id, null);
            btnRefresh_Click(null, null);
        }
    }

    private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Edit and delete work on the selected row, so they are enabled only while a row is
        // selected.
        if (dgProvince.SelectedItem != null)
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


}
