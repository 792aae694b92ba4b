using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec
{
    public partial class winTariffEdit : Window
    {
        public winTariffEdit()
        {
            InitializeComponent();
            // The units the server knows, so the chosen one is kept by its id.
            cmbTariffUnit.ItemsSource = HTTPUtils.GetRequest<List<Unit>>("voc/units", "");
        }

        /// <summary>
        /// The caller tells confirm from cancel by this exact result string.
        /// </summary>
        private void btnOK_Click(object? sender,RoutedEventArgs e)
        {
            serviceId = (cmbService.SelectedItem as jsonTlxService)?.id;
            this.Close("OK");
        }

        private void btnCancel_Click(object? sender,RoutedEventArgs e)
        {
            this.Close("Cancel");
        }
        private void Window_Opened(object? sender,EventArgs e)
        {
            // Refetched on every open, so cmbService has no items until the window is shown. The
            // tariff's default service is one of the services.
            var services = HTTPUtils.GetRequest<List<jsonTlxService>>("bill/services", "");
            cmbService.ItemsSource = services;
            cmbService.SelectedItem = services.Find(x => x.id == serviceId);
        }
        /// <summary>
        /// The default service: set before showing to preselect it, read after OK.
        /// </summary>
        public int? serviceId { get; set; }
        public int? unitId => (cmbTariffUnit.SelectedItem as Unit)?.id;
        public string tarifname
        {
            get => txtName.Text;
            set => txtName.Text = value;
        }
        public string units
        {
            get => (cmbTariffUnit.SelectedItem as Unit)?.name;
            set => cmbTariffUnit.SelectedItem = (cmbTariffUnit.ItemsSource as List<Unit>).Find(x => x.name == value);
        }
        public DateTime dtstart
        {
            // Throws when no date is picked, so a start date must be set or chosen before this is
            // read.
            get => dtStart.SelectedDate.Value;
            set => dtStart.SelectedDate = value;
        }
    }
}
