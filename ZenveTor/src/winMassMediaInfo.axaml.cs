/*
 * Dialog for viewing and editing one media outlet's details. Outside design mode, the constructor
 * fills the tariff and region pickers from HTTP GET requests. The public properties then read and
 * write the form controls as plain text or nullable ids. Callers should set tariffId and regionId
 * after construction, because their setters look the id up in those loaded lists. The OK button
 * closes the dialog with the result "OK".
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Avalonia.Metadata;
using System.Text.Json;

using System.Net.Http;
using Avalonia.Layout;
using System.Net.Http.Json;
using Avalonia.Controls.Models.TreeDataGrid;
using Avalonia.Media.Immutable;
using Avalonia.Platform.Storage;
using System.Security.Cryptography;
using System.Collections.Generic;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace ZenveTor
{
    public partial class winMassMediaInfo : Window
    {
        public winMassMediaInfo()
        {
            InitializeComponent();
            // The designer previewer skips the network calls, so the pickers stay empty there.
            if (!Design.IsDesignMode)
            {
                // Only advert tariffs (message type 2) apply to media outlets.
                mediaTariff.ItemsSource = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs", "msgtypeId=2");
                mediaRegion.ItemsSource = HTTPUtils.GetRequest<List<jsonRegion>>("locations/regions");
            }
        }

        public string name { get => mediaName.Text; set => mediaName.Text = value; }
        public string screenName { get => mediaScreenName.Text; set => mediaScreenName.Text = value; }
        public string legalName { get => mediaLegalName.Text; set => mediaLegalName.Text = value; }
        public int? tariffId
        {
            // Returns null when nothing is selected.
            get => (mediaTariff.SelectedItem as jsonTarif)?.id;
            // If the list is absent or no tariff has this id, Find yields null and the selection
            // is cleared.
            set => mediaTariff.SelectedItem = (mediaTariff.ItemsSource as List<jsonTarif>)?.Find(t => t.id == value);
        }
        public int? regionId
        {
            get => (mediaRegion.SelectedItem as jsonRegion)?.id;
            set => mediaRegion.SelectedItem = (mediaRegion.ItemsSource as List<jsonRegion>)?.Find(r => r.id == value);
        }
        /// <summary>
        /// These text fields are returned unparsed; any number conversion is up to the caller.
        /// </summary>
        public string outCount { get => mediaOutCount.Text; set => mediaOutCount.Text = value; }
        public string vat { get => mediaVAT.Text; set => mediaVAT.Text = value; }
        public string note { get => mediaNote.Text; set => mediaNote.Text = value; }

        private void btnOK_Click(object? sender, RoutedEventArgs e)
        {
            // The string "OK" becomes the ShowDialog result, which lets callers tell it apart from
            // Cancel's default result.
            Close("OK");
        }

        /// <summary>
        /// Referenced by name in the XAML Click attribute; rename both together.
        /// </summary>
        private void btnCancel_Click(object? sender, RoutedEventArgs e)
        {
            // Closes without a result, so an awaited ShowDialog gets its default value.
            this.Close();
        }
    }
}
