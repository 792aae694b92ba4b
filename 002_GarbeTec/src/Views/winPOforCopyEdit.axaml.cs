using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System.Linq.Expressions;
using System.Reactive;
using GarbeTec.ViewModels;

namespace GarbeTec.Views;

public partial class winPOforCopyEdit : Window
{
    public winPOforCopyEdit()
    {

        InitializeComponent();
    }
    private void btnOK_Click(object? sender, RoutedEventArgs e)
    {
        // This string becomes the ShowDialog result; closing from the title bar returns default
        // instead.
        this.Close("OK");
    }

    private void btnCancel_Click(object? sender, RoutedEventArgs e)
    {
        // Callers compare against this exact string.
        this.Close("Cancel");
    }
}
