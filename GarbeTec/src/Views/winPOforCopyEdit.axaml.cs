/*
 * A modal dialog for editing a jsonPOforCopy. The constructor loads the region list, SetPlace
 * copies a record's fields into the controls, GetPlace writes the edited values back into the
 * object passed to it, and the OK and Cancel buttons close the dialog with a string result.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reactive;
using GarbeTec.ViewModels;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec.Views;

public partial class winPOforCopyEdit : Window
{
    public winPOforCopyEdit()
    {

        InitializeComponent();
        // Runs synchronously when the window is built. SetPlace casts ItemsSource back to
        // List<jsonRegion>, so it must stay that type.
        cmbRegion.ItemsSource = HTTPUtils.GetRequest<List<jsonRegion>>("locations/regions", "");
    }

    public void SetPlace(jsonPOforCopy p)
    {
        txtName.Text = p.name;
        // Matches by id. If no region has regionId, Find returns null and nothing is selected.
        cmbRegion.SelectedItem = (cmbRegion.ItemsSource as List<jsonRegion>).Find(x => x.id == p.regionId);
        txtStartLabel.Text = p.startLabel;
        txtEndLabel.Text = p.endLabel;
        txtTrunkIndex.Text = p.trunkIndex;
        txtLocalIndex.Text = p.localIndex;
    }

    /// <summary>
    /// Writes what was entered into <paramref name="p"/> and returns it.
    /// </summary>
    public jsonPOforCopy GetPlace(jsonPOforCopy p)
    {
        p.name = txtName.Text;
        // This is null when no region is selected.
        p.regionId = (cmbRegion.SelectedItem as jsonRegion)?.id;
        p.startLabel = txtStartLabel.Text;
        p.endLabel = txtEndLabel.Text;
        p.trunkIndex = txtTrunkIndex.Text;
        p.localIndex = txtLocalIndex.Text;
        return p;
    }
    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        // This string becomes the ShowDialog result; closing from the title bar returns default
        // instead.
        this.Close("OK");
    }

    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        // Callers compare against this exact string.
        this.Close("Cancel");
    }
}
