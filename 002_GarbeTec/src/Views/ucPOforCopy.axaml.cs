using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System;

namespace GarbeTec.Views;

public partial class ucPOforCopy : UserControl
{
    public ucPOforCopy()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Dialog owner; must be set before Add or Edit is clicked, since ShowDialog rejects a null
    /// owner.
    /// </summary>
    public Window parentW { get; set; }

    private async void btnAdd_Click(object? sender, RoutedEventArgs e)
    {
        Window w = new winPOforCopyEdit();
        string res = await w.ShowDialog<string>(parentW);

        // Closing the dialog without a result yields null, which fails this check.
        if (res == "OK")
        {
        }
    }

    private async void btnEdit_Click(object? sender, RoutedEventArgs e)
    {
        Window w = new winPOforCopyEdit();
        string res = await w.ShowDialog<string>(parentW);

        if (res == "OK")
        {
        }
    }
}
