/*
 * Lists media outlets and the contacts of the chosen outlet, fetched over HTTP, and lets the user
 * add, edit or delete contacts through a dialog. LoadData fetches the outlets and sets the
 * selection, and that selection change loads the contacts grid. Add and edit both end in Save,
 * which sends the dialog's values to the server and calls LoadData again. Nothing is fetched in
 * design mode or before login.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using GarbeTec.DAO;
using GarbeTec.Models;
using System.Collections.Generic;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucMassMediaContact : UserControl
{
    public ucMassMediaContact()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Owner window for the contact dialog; it must be set before Add or Edit is clicked.
    /// </summary>
    public Window? parentW { get; set; }
    
    /// <summary>
    /// Edit and Delete are enabled only while a contact row is selected.
    /// </summary>
    private void DataGrid_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if (dgMassMediaContact.SelectedItem != null)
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
    
    public void LoadData()
    {
        if (Avalonia.Controls.Design.IsDesignMode || 
            HTTPUtils.booLoggedIn == false) return;
        // The chosen outlet stays chosen across reloads; at the start the first one is.
        var id = (mediaList.SelectedItem as MassMedia)?.id;
        var media = HTTPUtils.GetRequest<List<MassMedia>>("media/outlets");
        mediaList.ItemsSource = media;
        // With no earlier id, Find returns the first outlet. If the old id is gone, nothing is
        // selected and the contacts grid keeps its old rows.
        mediaList.SelectedItem = media.Find(m => id == null || m.id == id);
    }

    private void mediaList_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        // Runs whenever an outlet is selected, including the selection LoadData makes.
        if (mediaList.SelectedItem is MassMedia m)
            dgMassMediaContact.ItemsSource = HTTPUtils.GetRequest<List<MassMediaContact>>("media/outlets/contacts", "outletId=" + m.id);
    }

    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        // Each resize reloads, and the first layout gives the first load.
        LoadData();
    }

    private void btnRefresh_Click(object? sender, RoutedEventArgs e)
    {
        LoadData();
    }

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        var w = new winMassMediaContact();
        if (await w.ShowDialog<string>(this.parentW!) == "OK")
            Save(w, new MassMediaContact { outletId = (mediaList.SelectedItem as MassMedia).id });
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        var c = dgMassMediaContact.SelectedItem as MassMediaContact;
        // The dialog starts with the selected contact's values.
        var w = new winMassMediaContact
        {
            phone1 = c.phone1, phone2 = c.phone2, fio = c.fio, email = c.email
        };
        if (await w.ShowDialog<string>(this.parentW!) == "OK")
            Save(w, c);
    }

    /// <summary>Creates the contact (id 0) or updates it from the dialog, then reloads the list.</summary>
    private void Save(winMassMediaContact w, MassMediaContact c)
    {
        // The values are copied before the branch, so both create and update send what the dialog
        // holds.
        c.phone1 = w.phone1; c.phone2 = w.phone2; c.fio = w.fio; c.email = w.email;
        if (c.id == 0) HTTPUtils.PostRequest("media/outlets/contacts", c);
        else HTTPUtils.PutRequest("media/outlets/contacts/" + c.id, c);
        LoadData();
    }

    private async void btnDelete_Click(object sender, RoutedEventArgs e)
    {
        var c = dgMassMediaContact.SelectedItem as MassMediaContact;
        var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем контакт " + c.fio + "?", ButtonEnum.YesNo, Icon.Question);
        // The contact is deleted by id only after Yes is chosen.
        if (await box.ShowAsync() == ButtonResult.Yes)
        {
            HTTPUtils.DeleteRequest<MassMediaContact>("media/outlets/contacts/" + c.id, null);
            LoadData();
        }
    }
}
