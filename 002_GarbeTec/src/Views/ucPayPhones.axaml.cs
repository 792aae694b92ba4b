using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using GarbeTec.Models;

namespace GarbeTec.Views
{
    public partial class ucPayPhones : UserControl
    {
        public ucPayPhones()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Owner for the edit dialogs; set it before Add or Edit is clicked, because a modal dialog
        /// needs an owner window.
        /// </summary>
        public Window parentW { get; set; }

        private async void btnAdd_Click(object? sender, RoutedEventArgs e)
        {
            Window w = new winPayPhonesEdit();

            // The result is null when the dialog closes without returning a value.
            var res = await w.ShowDialog<string>(parentW);
            if (res == "OK")
                { }
        }

        private async void btnEdit_Click(object? sender, RoutedEventArgs e)
        {
            Window w = new winPayPhonesEdit();
            var res = await w.ShowDialog<string>(parentW);
            if (res == "OK")
                { }
        }

    }
}
