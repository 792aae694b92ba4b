/*
 * Dialog for editing a territory's name and choosing its tariff from a combo box; the caller fills
 * the list and fields, shows the window, and reads the properties back once it closes with the
 * result string "OK" or "Cancel".
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using System.Collections.Generic;
using GarbeTec.Models;

namespace GarbeTec.Views
{
  public partial class winTerritoryEdit : Window
  {
    public winTerritoryEdit()
    {
      InitializeComponent();
    }

    public List<jsonTarif> TariffList
    {
      // Returns null when the items source was set to anything other than a List of jsonTarif.
      get => cmbTariff.ItemsSource as List<jsonTarif>; 
      set => cmbTariff.ItemsSource = value; 
    }

    public string territoryName
    {
      get => txtName.Text;
      set => txtName.Text = value;
    }

    public jsonTarif SelectedTariff
    {
      get => cmbTariff.SelectedItem as jsonTarif;
      set => cmbTariff.SelectedItem = value;
    }

    private void btnOK_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
      // The string passed to Close becomes the dialog's result, so callers compare it with "OK"
      // before using the edited values.
      Close("OK");
    }

    private void btnCancel_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
      Close("Cancel");
    }
  }
}
