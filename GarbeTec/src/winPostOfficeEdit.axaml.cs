/*
 * Dialog for editing a place record: the constructor loads place-type and region lists over HTTP,
 * SetFGPlace fills the fields from a record, and GetFGPlace writes them back. OK and Cancel close
 * it with a string result.
 */
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Interactivity;
using GarbeTec.Models;
namespace GarbeTec;

public partial class winPostOfficeEdit : Window
{
    public winPostOfficeEdit()
    {
        InitializeComponent();
        // Both lists load here, before SetFGPlace, which searches them for the record's ids.
        cmbPlaceType.ItemsSource = GarbeTec.DAO.HTTPUtils.GetRequest<List<jsonCountry>>("voc/receives", "");
        cmbRegions.ItemsSource = GarbeTec.DAO.HTTPUtils.GetRequest<List<jsonRegion>>("locations/regions", "");
    }
    private jsonFGPlace? _fgPlace;
    public void SetFGPlace(jsonFGPlace fgplace)
    {
        _fgPlace = fgplace;
        txtPlaceIndex.Text = _fgPlace.telexIndex;
        txtPlaceLocation.Text = _fgPlace.telexTown;
        txtPlaceName.Text = _fgPlace.name;
        // Find returns null when no entry matches, leaving no selection.
        cmbPlaceType.SelectedItem = (cmbPlaceType.ItemsSource as List<jsonCountry>).Find(x => x.id == _fgPlace.receiveId);
        cmbRegions.SelectedItem = (cmbRegions.ItemsSource as List<jsonRegion>).Find(x => x.id == _fgPlace.regionId);
    }
    /// <summary>
    /// The place as entered: the one given to SetFGPlace, or a new one (id null).
    /// </summary>
    public jsonFGPlace GetFGPlace()
    {
        // A record given to SetFGPlace is changed in place, not copied.
        _fgPlace ??= new jsonFGPlace();
        _fgPlace.name = txtPlaceName.Text;
        _fgPlace.telexTown = txtPlaceLocation.Text;
        _fgPlace.telexIndex = txtPlaceIndex.Text;
        // No selection gives a null id.
        _fgPlace.receiveId = (cmbPlaceType.SelectedItem as jsonCountry)?.id;
        _fgPlace.regionId = (cmbRegions.SelectedItem as jsonRegion)?.id;
        return _fgPlace;
    }
    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        // This string is the dialog result its caller receives.
        Close("OK");
    }
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        Close("Cancel");
    }
}
