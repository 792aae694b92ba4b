/*
 * Lists copy places fetched from the server at "ref/copyPlaces" and lets the user add or edit one
 * through a modal winPOforCopyEdit dialog. The list loads on a size change while still empty, and
 * is fetched again after each confirmed POST or PUT.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System;
using System.Collections.Generic;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec.Views;

public partial class ucPOforCopy : UserControl
{
    public ucPOforCopy()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Dialog owner; must be set before Add or Edit is clicked, since ShowDialog rejects a null
    /// owner.
    /// </summary>
    public Window parentW { get; set; }

    /// <summary>
    /// The request is skipped in the designer or before login, which leaves ItemsSource as it was.
    /// </summary>
    public void LoadData()
    {
        if (!Design.IsDesignMode && HTTPUtils.booLoggedIn)
            dgPostOffices.ItemsSource = HTTPUtils.GetRequest<List<jsonPOforCopy>>("ref/copyPlaces", "");
    }

    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        // A null source means no load has happened yet, so each resize tries again until one does.
        if (dgPostOffices.ItemsSource == null)
            LoadData();
    }

    private void dgPostOffices_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        // btnEdit_Click reads selected.id, so it needs the selection this check enforces.
        btnEdit.IsEnabled = dgPostOffices.SelectedItem != null;
    }

    private async void btnAdd_Click(object? sender, RoutedEventArgs e)
    {
        var w = new winPOforCopyEdit();
        string res = await w.ShowDialog<string>(parentW);

        // Closing the dialog without a result yields null, which fails this check.
        if (res == "OK")
        {
            HTTPUtils.PostRequest("ref/copyPlaces", w.GetPlace(new jsonPOforCopy()));
            LoadData();
        }
    }

    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        var selected = dgPostOffices.SelectedItem as jsonPOforCopy;
        var w = new winPOforCopyEdit();
        w.SetPlace(selected);
        string res = await w.ShowDialog<string>(parentW);

        if (res == "OK")
        {
            // The PUT goes to the selected item's id, and GetPlace is given that same item.
            HTTPUtils.PutRequest("ref/copyPlaces/" + selected.id, w.GetPlace(selected));
            LoadData();
        }
    }
}
