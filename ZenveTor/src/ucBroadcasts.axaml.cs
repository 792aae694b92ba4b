/*
 * Fills two data grids, delivery addresses and broadcasts, from HTTP GET requests; both a resize
 * and the refresh button reload them.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using GarbeTec.DAO;
using System.Collections.Generic;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucBroadcasts : UserControl
{
    public ucBroadcasts()
    {
        InitializeComponent();
    }

    public void LoadData()
    {
        // In design mode or when logged out, nothing is fetched and the grids keep their current
        // items.
        if (!Avalonia.Controls.Design.IsDesignMode && HTTPUtils.booLoggedIn)
        {
            dgAddress.ItemsSource = HTTPUtils.GetRequest<List<DeliveryAddress>>("media/deliveryAddresses");
            dgBroadcasts.ItemsSource = HTTPUtils.GetRequest<List<Broadcast>>("media/broadcasts");
        }
    }

    /// <summary>
    /// Each size change reruns both requests.
    /// </summary>
    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        LoadData();
    }

    private void btnRefresh_Click(object? sender, RoutedEventArgs e)
    {
        LoadData();
    }
}
