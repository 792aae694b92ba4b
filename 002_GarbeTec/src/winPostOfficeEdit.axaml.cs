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
        // Each construction fetches receiving places from the server before the window shows; the
        // combo box displays each item's name.
        cmbPlaceType.ItemsSource = GarbeTec.DAO.HTTPUtils.GetRequest<List<jsonCountry>>("/voc/receives", "");
    }
    private jsonFGPlace? _fgPlace;
    public void SetFGPlace(jsonFGPlace fgplace)
    {
        _fgPlace = fgplace;
        txtPlaceIndex.Text = _fgPlace.telexIndex;
        txtPlaceLocation.Text = _fgPlace.telexTown;
        txtPlaceName.Text = _fgPlace.name;
    }
    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        // This string becomes the ShowDialog result that callers check.
        Close("OK");
    }
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        Close("Cancel");
    }
}
