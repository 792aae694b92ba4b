/*
 * A modal dialog for editing a fee rule: constant and factor, a fee flag, unit and message limits,
 * a subscriber category, a date range and a comment. The caller fills the properties before
 * showing it and reads them back after OK, which closes with the result "OK"; Cancel closes with
 * none.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GarbeTec.DAO;

namespace ZenveTor;

public partial class winFees : Window
{
    public winFees()
    {
        // Loads the markup, which attaches btnCancel_Click to the Cancel button.
        InitializeComponent();
        // The subscriber categories, by name.
        if (!Design.IsDesignMode)
            cmbCategory.ItemsSource = HTTPUtils.GetRequest<List<JsonObject>>("voc/fgabonents").ConvertAll(a => (string)a["name"]);
    }

    public string constant { get => txtConstant.Text; set => txtConstant.Text = value; }
    public string factor { get => txtFactor.Text; set => txtFactor.Text = value; }
    /// <summary>
    /// An unchecked or indeterminate (null) box both read as false.
    /// </summary>
    public bool fee { get => chkFee.IsChecked == true; set => chkFee.IsChecked = value; }
    public string minUnits { get => txtMinUnits.Text; set => txtMinUnits.Text = value; }
    public string maxUnits { get => txtMaxUnits.Text; set => txtMaxUnits.Text = value; }
    public string minMsgs { get => txtMinMsgs.Text; set => txtMinMsgs.Text = value; }
    public string maxMsgs { get => txtMaxMsgs.Text; set => txtMaxMsgs.Text = value; }
    public string comment { get => txtComment.Text; set => txtComment.Text = value; }
    public string category { get => cmbCategory.SelectedItem as string; set => cmbCategory.SelectedItem = value; }
    public DateTime? dateFrom { get => dtStart.SelectedDate?.DateTime; set => dtStart.SelectedDate = value; }
    public DateTime? dateTo { get => dtEnd.SelectedDate?.DateTime; set => dtEnd.SelectedDate = value; }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
        Close("OK");
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
