using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec.Views
{
    /// <summary>
    /// Окно добавления в состав территории
    /// </summary>
    public partial class winTerritoryStructEdit : Window
    {
        public winTerritoryStructEdit()
        {
            InitializeComponent();
            cmbCountry.ItemsSource = HTTPUtils.GetRequest<List<jsonCountry>>("locations/countries", "");
            Choice_Changed(null, null);
        }

        private void cmbCountry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cmbProvince.ItemsSource = (cmbCountry.SelectedItem as jsonCountry)?.refProvinces;
            Choice_Changed(null, null);
        }

        // The grid lists the names of the chosen level: the countries, the provinces of the country
        // or the towns of the province.
        private void Choice_Changed(object sender, SelectionChangedEventArgs e)
        {
            if (dgNames == null)
                return;
            var province = cmbProvince.SelectedItem as jsonProvince;
            dgNames.ItemsSource = cmbLevel.SelectedIndex switch
            {
                0 => cmbCountry.ItemsSource,
                1 => cmbProvince.ItemsSource,
                _ => province == null ? null : HTTPUtils.GetRequest<List<jsonTown>>("locations/towns/" + province.id, "")
            };
        }

        /// <summary>
        /// The names selected in the grid as composition entries, each with its country and province.
        /// </summary>
        public List<jsonTerritoryItem> ChosenItems() => dgNames.SelectedItems.Cast<object>().Select(x => new jsonTerritoryItem
        {
            countryId = (x as jsonCountry)?.id ?? (cmbCountry.SelectedItem as jsonCountry)?.id,
            provinceId = (x as jsonProvince)?.id ?? (x is jsonTown ? (cmbProvince.SelectedItem as jsonProvince)?.id : null),
            townId = (x as jsonTown)?.id
        }).ToList();

        // обработчик кнопки Добавить
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // The string becomes the ShowDialog result, so callers must compare against this exact
            // text.
            this.Close("Add");
        }
        // обработчик кнопки Исключить
        private void btnExclude_Click(object sender, RoutedEventArgs e)
        {
            // Also returned as the dialog result.
            this.Close("Exclude");
        }
        // обработчик кнопки Отмена
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close("Cancel");
        }


    }
}
