/*
 * User control that only loads its XAML-defined layout.
 */
using Avalonia;
using Avalonia.Controls;

namespace GarbeTec.Views;

public partial class MainView : UserControl {
    public MainView() {
        InitializeComponent();
    }

}
