using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System;
using System.Text.Json;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace ZenveTor;

public partial class ucMassMediaBlocks : UserControl
{
	public Window? parentW { get; set; }
	public ucMassMediaBlocks()
	{
		InitializeComponent();
	}
	private void DataGrid_SelectionChanged(object? sender, SelectionChangedEventArgs e)
	{
		// Edit and delete start disabled in the markup and are enabled only while a row is
		// selected.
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
		// Loads nothing in the designer previewer or before the user has logged in.
		if (!Avalonia.Controls.Design.IsDesignMode && HTTPUtils.booLoggedIn)
		{

		}
	}
	private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
	{
		LoadData();
	}

	private void btnRefresh_Click(object? sender, RoutedEventArgs e)
	{
		LoadData();
	}

	private async void btnAdd_Click(object? sender, RoutedEventArgs e)
	{
		Window win = new winMassMediaBlocks();
		// parentW must be set before this runs, because the modal dialog needs an owner window.
		await win.ShowDialog(parentW!);
	}

	private async void btnEdit_Click(object? sender, RoutedEventArgs e)
	{
		Window win = new winMassMediaBlocks();
		await win.ShowDialog(parentW!);
	}

	private void btnDelete_Click(object? sender, RoutedEventArgs e)
	{
	}
}
