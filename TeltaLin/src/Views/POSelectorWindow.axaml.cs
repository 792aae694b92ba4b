/*
 * Picker window that, when opened, loads abonent types and the places of one region over HTTP,
 * then hands the chosen place and abonent ids back to the caller through fgPlaceId and
 * fgAbonentId. Both stay 0 if nothing is chosen or Cancel is pressed.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System.Collections.Generic;
using TeltaLin.DAO;
using TeltaLin.Models.json;

namespace TeltaLin.Views;

public partial class POSelectorWindow : Window
{
    private int? regionId;
    public int fgPlaceId { get; set; }=0;  
    public int fgAbonentId { get; set; }=0;    

    public POSelectorWindow()
    {
        InitializeComponent();
    }

    public POSelectorWindow(int? regionid)
    {
        InitializeComponent();
        // A null region is concatenated as an empty string, so the search query becomes
        // "regionId=".
        regionId = regionid;
    }

    private void Window_Opened(object sender, System.EventArgs e)
    {
        if (!Avalonia.Controls.Design.IsDesignMode)
        {
            lbAbonentType.ItemsSource = HTTPUtils.GetRequest<List<jsonFGAbonent>>("voc/fgabonents", "");
            var res = HTTPUtils.GetRequest<List<jsonFGPlace>>("ref/fgPlaces/search", "regionId=" + regionId);
            dgPlaces.ItemsSource = res;
            // The first place is preselected only when the search returned rows.
            if (res.Count > 0) dgPlaces.SelectedIndex = 0;
            lbAbonentType.SelectedIndex = 0;
        }
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        // Resetting both ids lets the caller treat 0 as cancelled.
        fgPlaceId = 0;
        fgAbonentId = 0;
        Close();
    }

    private void btnSelect_Click(object sender, RoutedEventArgs e)
    {
        fgPlaceId = (dgPlaces.SelectedItem as jsonFGPlace).id;
        fgAbonentId = (lbAbonentType.SelectedItem as jsonFGAbonent).id;
        Close();
    }

    private void dgPlaces_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Select is enabled only while a place and an abonent type are both chosen, so
        // btnSelect_Click can read both selections.
        btnSelect.IsEnabled = dgPlaces.SelectedItem != null && lbAbonentType.SelectedItem != null;
    }

    /// <summary>
    /// Same rule as the place grid, so a change in either list re-evaluates the Select button.
    /// </summary>
    private void ListBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
    {
        btnSelect.IsEnabled = dgPlaces.SelectedItem != null && lbAbonentType.SelectedItem != null;
    }
}
