/*
 * Avalonia user control whose constructor only loads the layout defined in its paired markup file.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace GarbeTec.Views;

public partial class ucDeliveryTime : UserControl
{
    public ucDeliveryTime()
    {
        InitializeComponent();
    }
}
