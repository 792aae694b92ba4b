/*
 * Shows the countries from the web service in a grid and lets the user add, rename, delete and
 * restore them. Each change is sent as a POST, PUT or DELETE under locations/countries, and then
 * LoadData fetches the list again, so the grid shows the server's state rather than a local edit.
 * Dialogs open modal to parentW, which the host sets.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using System.Net.Http;
using Avalonia.Media;
using Avalonia.Layout;
using GarbeTec.Models;
using System.Runtime.InteropServices.JavaScript;
using Avalonia.Media.TextFormatting.Unicode;
using GarbeTec.DAO;
using static System.Net.Mime.MediaTypeNames;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia;
using Avalonia.Diagnostics;
using Avalonia.Threading;
using GarbeTec;



namespace GarbeTec.Views;

public partial class ucCountries : UserControl
{
    public ucCountries()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Owner window for the input dialogs that the add and edit handlers open.
    /// </summary>
    public Avalonia.Controls.Window? parentW { get; set; }

    public void LoadData(bool all = false)
    {
        // The design-mode check keeps the previewer from calling the web service; before login the
        // grid keeps its previous rows. With all, closed countries are listed too.
        if (!Avalonia.Controls.Design.IsDesignMode && HTTPUtils.booLoggedIn) 
            dgCountries.ItemsSource = HTTPUtils.GetRequest<List<jsonCountry>>("locations/countries", all ? "all=true" : "");
    }

    /// <summary>
    /// Loads on the first layout only, so a resize keeps the rows shown and the one chosen.
    /// </summary>
    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        if (dgCountries.ItemsSource == null)
            LoadData();
    }

   

    /// <summary>
    /// Reloads without all, so closed rows added by Show all drop out of the grid.
    /// </summary>
    private void btnRefresh_Click(object? sender, RoutedEventArgs e)
    {
       LoadData();
    }

    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        // RetValue is pre-filled with the current name; after the dialog closes it holds the
        // edited text that the PUT sends.
        InputWindow w = new InputWindow()
        {
                Title = "Изменение страны"
                ,Prompt = "Укажите название страны"
                ,RetValue = (dgCountries.SelectedItem as jsonCountry)!.name
        };

        var result = await w.ShowDialog<string>(parentW);
        // Only an "OK" result sends the request; any other result, including the default null when
        // the dialog closes without one, leaves the server unchanged.
        if (result == "OK")
         {
            // The modal dialog keeps the grid's selection fixed while it is open, so the id read
            // here matches the row whose name was shown.
            HTTPUtils.PutRequest("locations/countries/" + (dgCountries.SelectedItem as jsonCountry)!.id, new { name = w.RetValue });
            LoadData();
         }

    }

    private async void btnAdd_Click(object? sender, RoutedEventArgs e)
    {
        InputWindow w = new InputWindow()
        {
                Title = "Добавление страны"
                ,Prompt = "Укажите название страны"
                ,RetValue = ""
        };

        var result = await w.ShowDialog<string>(parentW);
        if (result == "OK")
         {
            // The new country carries only its name; the reload that follows shows the row as the
            // server stores it.
            HTTPUtils.PostRequest("locations/countries", new { name = w.RetValue });
            LoadData();
         }
    }

    private async void btnDelete_Click(object? sender, RoutedEventArgs e)
    {
            var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем страну " + (dgCountries.SelectedItem as jsonCountry)!.name +"?",
                                    ButtonEnum.YesNo, Icon.Question);
            var ret = await box.ShowAsync();
            if (ret == ButtonResult.Yes)
            {
                // The DELETE sends no body; the id in the path alone picks the row.
                HTTPUtils.DeleteRequest<jsonCountry>("locations/countries/" + (dgCountries.SelectedItem as jsonCountry)!.id, null);
                LoadData();
            }

    }

    private void btnShowAll_Click(object? sender, RoutedEventArgs e)
    {
        LoadData(true);
    }

    private void btnRestore_Click(object? sender, RoutedEventArgs e)
    {
        // Reopens the selected closed country (listed by Show all).
        if (dgCountries.SelectedItem is jsonCountry c)
        {
            // The cast to object lets the anonymous type hold a null property, which the compiler
            // rejects for a bare null; the PUT sends closed as null.
            HTTPUtils.PutRequest("locations/countries/" + c.id, new { closed = (object)null });
            LoadData();
        }
    }

    /// <summary>
    /// Only Edit and Delete are toggled because their handlers dereference the selection; Restore
    /// checks it itself.
    /// </summary>
    private void DataGrid_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if(dgCountries.SelectedItem is not null)
        {
            btnDelete.IsEnabled = true;
            btnEdit.IsEnabled = true;
        } else
        {
            btnDelete.IsEnabled = false;
            btnEdit.IsEnabled = false;
        }
    }
}
