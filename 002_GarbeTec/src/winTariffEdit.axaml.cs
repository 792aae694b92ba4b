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
        }

        /// <summary>
        /// The caller tells confirm from cancel by this exact result string.
        /// </summary>
        private void btnOK_Click(object? sender,RoutedEventArgs e)
        {
            this.Close("OK");
        }

        private void btnCancel_Click(object? sender,RoutedEventArgs e)
        {
            this.Close("Cancel");
        }
        private void Window_Opened(object? sender,EventArgs e)
        {
            // Refetched on every open, so cmbService has no items until the window is shown.
            cmbService.ItemsSource = HTTPUtils.GetRequest<List<jsonSvcKind>>("bill/svckinds", "");
        }
        public string tarifname
        {
            get => txtName.Text;
            set => txtName.Text = value;
        }
        public string units
        {
            get => cmbTariffUnit.SelectedValue.ToString();
            set => cmbTariffUnit.SelectedValue = value;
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
