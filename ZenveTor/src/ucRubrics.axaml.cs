/*
 * Lists rubrics from the "media/rubrics" endpoint in a grid and adds or renames them through a
 * modal input window, reloading the grid after each change.
 */
using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System.Collections.Generic;
using GarbeTec.DAO;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucRubrics : UserControl
{
    /// <summary>
    /// Owner window passed to the input dialogs.
    /// </summary>
    public Window parentW { get; set; }

    public ucRubrics()
    {
        InitializeComponent();
    }

    public void LoadData()
    {
        // Skips the request in the designer preview and before login, leaving the grid as it was.
        if (!Design.IsDesignMode && HTTPUtils.booLoggedIn)
            dgRubric.ItemsSource = HTTPUtils.GetRequest<List<Rubric>>("media/rubrics");
    }

    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Each resize fetches the whole list again.
        LoadData();
    }

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        var input = new GarbeTec.Views.InputWindow() 
            { Prompt = "Название новой рубрики" };
        // Only an "OK" result sends a request; any other result changes nothing.
        if (await input.ShowDialog<string>(parentW) == "OK")
        {
            HTTPUtils.PostRequest("media/rubrics", new Rubric { name = input.RetValue });
            LoadData();
        }
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        // Edit has no selection handler to disable it, so it does nothing without a row.
        if (dgRubric.SelectedItem is not Rubric r) return;
        var input = new GarbeTec.Views.InputWindow() 
            { Prompt = "Новое название рубрики", RetValue = r.name };
        if (await input.ShowDialog<string>(parentW) == "OK")
        {
            // The selected row's id forms the URL, so id 5 gives "media/rubrics/5"; only the name
            // is sent.
            HTTPUtils.PutRequest("media/rubrics/" + r.id, new { name = input.RetValue });
            LoadData();
        }
    }
}
