/*
 * Dialog that collects a date range and a comment. The properties read and write the date pickers
 * and comment box directly. OK closes with "OK" and Cancel closes without a result, which lets the
 * caller tell a confirmed dialog from a cancelled one.
 */
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System;


namespace ZenveTor;

public partial class winMassMediaBlocks : Window
{
    public winMassMediaBlocks()
    {
        InitializeComponent();
    }

    /// <summary>
    /// SelectedDate holds a DateTimeOffset, so the getter takes its DateTime part, or null when no
    /// date is picked.
    /// </summary>
    public DateTime? dateFrom { get => dtStart.SelectedDate?.DateTime; set => dtStart.SelectedDate = value; }
    public DateTime? dateTo { get => dtEnd.SelectedDate?.DateTime; set => dtEnd.SelectedDate = value; }
    public string note { get => txtComment.Text; set => txtComment.Text = value; }

    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        Close("OK");
    }

    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        Close();
    }
}
