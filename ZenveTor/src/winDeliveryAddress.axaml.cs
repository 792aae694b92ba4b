/*
 * Dialog that exposes its input controls as read-write properties, so a caller can fill them in,
 * show the window and read them back afterwards. The template list is loaded by an HTTP GET at
 * construction, except in design mode. OK closes the window with the result "OK", and Cancel
 * closes it without a result.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using System.Collections.Generic;
using GarbeTec.DAO;
using ZenveTor.Models;

namespace ZenveTor;

public partial class winDeliveryAddress : Window
{
    public winDeliveryAddress()
    {
        InitializeComponent();
        cmbEncoding.ItemsSource = new[] { "UTF-8", "windows-1251", "KOI8-R" };
        cmbLineBreak.ItemsSource = new[] { "CRLF", "LF" };
        // Skipping the request in design mode lets the previewer render the window without a
        // server.
        if (!Design.IsDesignMode)
            cmbTemplate.ItemsSource = HTTPUtils.GetRequest<List<FormattingTemplate>>("media/templates");
    }

    public string name { get => txtName.Text; set => txtName.Text = value; }
    public string email { get => txtEmail.Text; set => txtEmail.Text = value; }
    public string copy { get => txtCopy.Text; set => txtCopy.Text = value; }
    public string encoding { get => cmbEncoding.SelectedItem as string; set => cmbEncoding.SelectedItem = value; }
    public string lineBreak { get => cmbLineBreak.SelectedItem as string; set => cmbLineBreak.SelectedItem = value; }
    public int? templateId
    {
        // Yields null when no template is selected.
        get => (cmbTemplate.SelectedItem as FormattingTemplate)?.id;
        // Matching is by id within the loaded list, so an unknown id, a null value or a list that
        // failed to load leaves nothing selected.
        set => cmbTemplate.SelectedItem = (cmbTemplate.ItemsSource as List<FormattingTemplate>)?.Find(t => t.id == value);
    }
    /// <summary>
    /// IsChecked is nullable, so an unset box reads as false.
    /// </summary>
    public bool secondary { get => chkSecondary.IsChecked == true; set => chkSecondary.IsChecked = value; }
    public bool attachment { get => chkAttachment.IsChecked == true; set => chkAttachment.IsChecked = value; }
    /// <summary>
    /// Kept as raw text, with no number parsing here.
    /// </summary>
    public string lineLength { get => txtLineLength.Text; set => txtLineLength.Text = value; }
    public string packSize { get => txtPackSize.Text; set => txtPackSize.Text = value; }
    public string subject { get => txtSubject.Text; set => txtSubject.Text = value; }
    public string extension { get => txtExtension.Text; set => txtExtension.Text = value; }
    public string comment { get => txtComment.Text; set => txtComment.Text = value; }
    public string text { get => txtText.Text; set => txtText.Text = value; }

    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        // The caller tells OK from Cancel by this "OK" result, because Cancel closes without a
        // result.
        Close("OK");
    }

    /// <summary>
    /// Bound by name from the axaml Click attribute, so keep both names matching.
    /// </summary>
    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
