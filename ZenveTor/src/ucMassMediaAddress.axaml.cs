/*
 * Manages mail addresses for media outlets: outlets fill a list, and the outlet chosen there
 * decides which addresses the grid shows. LoadData fetches the outlets over HTTP and reselects
 * one, and that selection change triggers the address fetch. Add and Delete change the server
 * through a dialog or a confirmation, then call LoadData so both views match the server.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

using GarbeTec.DAO;
using System.Collections.Generic;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;

namespace ZenveTor;
public partial class ucMassMediaAddress : UserControl
{
    public ucMassMediaAddress()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Owner window for the add dialog; it must be set before Add is clicked.
    /// </summary>
    public Window parentW { get; set; }
    /// <summary>
    /// Keeps Delete in step with the selection. The XAML starts it disabled, so it stays off until
    /// a row is picked.
    /// </summary>
    private void DataGrid_SelectionChanged(object sender,Avalonia.Controls.SelectionChangedEventArgs e)
    {
        if(dgMassMediaAddress.SelectedItem != null)
        {
            btnDelete.IsEnabled = true;
        } else
        {
            btnDelete.IsEnabled = false;
        }
    }
    public void LoadData()
    {
        // In design mode, or with no logged-in session, the grid is left untouched.
        if (!Avalonia.Controls.Design.IsDesignMode)
            if (HTTPUtils.booLoggedIn == true)
            {
                // The chosen outlet stays chosen across reloads; at the start the first one is.
                var id = (mediaList.SelectedItem as MassMedia)?.id;
                var media = HTTPUtils.GetRequest<List<MassMedia>>("media/outlets");
                mediaList.ItemsSource = media;
                // A null id takes the first outlet. Otherwise it takes the outlet with the same
                // id, so a choice of outlet 5 survives a reload; if that outlet is gone, nothing
                // is selected.
                mediaList.SelectedItem = media.Find(m => id == null || m.id == id);
            }
    }
    private void mediaList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (mediaList.SelectedItem is MassMedia m)
            dgMassMediaAddress.ItemsSource = HTTPUtils.GetRequest<List<MassMediaAddress>>("media/outlets/addresses", "outletId=" + m.id);
    }
    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Every size change, including the first layout, refetches from the server.
        LoadData();
    }
    private void btnRefresh_Click(object sender, RoutedEventArgs e) => LoadData();

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        var w = new winMassMediaAddress();
        // Only an "OK" result posts; a cancel or a closed dialog changes nothing.
        if (await w.ShowDialog<string>(parentW) == "OK")
        {
            HTTPUtils.PostRequest("media/outlets/addresses",
                new MassMediaAddress { outletId = (mediaList.SelectedItem as MassMedia).id, name = w.name });
            LoadData();
        }
    }


    private async void btnDelete_Click(object sender, RoutedEventArgs e)
    {
        var a = dgMassMediaAddress.SelectedItem as MassMediaAddress;
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем адрес " + a.name + "?", ButtonEnum.YesNo, Icon.Question);
        if (await box.ShowAsync() == ButtonResult.Yes)
        {
            // The address id goes in the path, and the reload then drops the row from the grid.
            HTTPUtils.DeleteRequest<MassMediaAddress>("media/outlets/addresses/" + a.id, null);
            LoadData();
        }
    }
}
