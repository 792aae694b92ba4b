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

namespace ZenveTor
{
    public partial class winMassMediaInfo : Window
    {
        public winMassMediaInfo()
        {
            InitializeComponent();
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
