using Avalonia.Controls;
using Avalonia.Interactivity;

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

        }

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


    }
}
