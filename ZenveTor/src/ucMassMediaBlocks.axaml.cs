/*
 * Shows the mass-media outlets in a list and, for the chosen outlet, its blocks in a grid, each
 * loaded from the server through HTTPUtils. LoadData refills the outlet list, and the outlet
 * list's selection handler then fetches that outlet's blocks. Add and edit open a
 * winMassMediaBlocks dialog, and on "OK" both go through Save, which creates or updates the block
 * and reloads. Delete asks for confirmation first. parentW must be set before add or edit, because
 * the dialog is shown over it.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System;
using System.Text.Json;
using GarbeTec.DAO;
using GarbeTec.Models;
using System.Collections.Generic;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ZenveTor.Models;

namespace ZenveTor;

public partial class ucMassMediaBlocks : UserControl
{
	public Window? parentW { get; set; }
	public ucMassMediaBlocks()
	{
		InitializeComponent();
	}
	/// <summary>
	/// Edit and delete read the selected block directly, so their buttons are enabled only while a
	/// row is selected.
	/// </summary>
	private void DataGrid_SelectionChanged(object? sender, SelectionChangedEventArgs e)
	{
		if (dgMassMediaBlocks.SelectedItem != null)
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
		if (!Avalonia.Controls.Design.IsDesignMode && HTTPUtils.booLoggedIn)
		{
			// The chosen outlet stays chosen across reloads; at the start the first one is.
			var id = (mediaList.SelectedItem as MassMedia)?.id;
			var media = HTTPUtils.GetRequest<List<MassMedia>>("media/outlets");
			mediaList.ItemsSource = media;
			// If the previously chosen id is no longer in the new list, Find returns null and the
			// selection is cleared.
			mediaList.SelectedItem = media.Find(m => id == null || m.id == id);
		}
	}
	private void mediaList_SelectionChanged(object? sender, SelectionChangedEventArgs e)
	{
		// Blocks are requested per outlet through the outletId query; when no outlet is selected
		// the grid keeps its earlier rows.
		if (mediaList.SelectedItem is MassMedia m)
			dgMassMediaBlocks.ItemsSource = HTTPUtils.GetRequest<List<MassMediaBlock>>("media/outlets/blocks", "outletId=" + m.id);
	}
	private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
	{
		// Every size change runs a full reload, with its server requests.
		LoadData();
	}

	private void btnRefresh_Click(object? sender, RoutedEventArgs e)
	{
		LoadData();
	}

	private async void btnAdd_Click(object? sender, RoutedEventArgs e)
	{
		var win = new winMassMediaBlocks();
		// The new block has id 0, so Save posts it as new, bound to the outlet selected at that
		// moment.
		if (await win.ShowDialog<string>(parentW!) == "OK")
			Save(win, new MassMediaBlock { outletId = (mediaList.SelectedItem as MassMedia).id });
	}

	private async void btnEdit_Click(object? sender, RoutedEventArgs e)
	{
		var b = dgMassMediaBlocks.SelectedItem as MassMediaBlock;
		// The dialog opens prefilled with the block's current dates and note.
		var win = new winMassMediaBlocks { dateFrom = b.dateFrom, dateTo = b.dateTo, note = b.note };
		if (await win.ShowDialog<string>(parentW!) == "OK")
			Save(win, b);
	}

	/// <summary>Creates the block (id 0) or updates it from the dialog, then reloads the list.</summary>
	private void Save(winMassMediaBlocks win, MassMediaBlock b)
	{
		// The dialog's values are written into the given block itself, so on edit the grid's
		// object changes before the request is sent.
		b.dateFrom = win.dateFrom; b.dateTo = win.dateTo; b.note = win.note;
		if (b.id == 0) HTTPUtils.PostRequest("media/outlets/blocks", b);
		else HTTPUtils.PutRequest("media/outlets/blocks/" + b.id, b);
		LoadData();
	}

	private async void btnDelete_Click(object? sender, RoutedEventArgs e)
	{
		var b = dgMassMediaBlocks.SelectedItem as MassMediaBlock;
		var box = MessageBoxManager.GetMessageBoxStandard("Телеграммы", "Удаляем блокировку " + b.note + "?", ButtonEnum.YesNo, Icon.Question);
		if (await box.ShowAsync() == ButtonResult.Yes)
		{
			// The delete request sends no body; the list is reloaded afterwards.
			HTTPUtils.DeleteRequest<MassMediaBlock>("media/outlets/blocks/" + b.id, null);
			LoadData();
		}
	}
}
