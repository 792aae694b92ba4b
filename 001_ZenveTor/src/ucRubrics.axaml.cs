using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace ZenveTor;

public partial class ucRubrics : UserControl
{
    /// <summary>
    /// Set this to the hosting window before Add or Edit is clicked, because both dialogs open
    /// modal to it.
    /// </summary>
    public Window parentW { get; set; }

    public ucRubrics()
    {
        InitializeComponent();
    }

    private async void btnAdd_Click(object sender, RoutedEventArgs e)
    {
        var input = new GarbeTec.Views.InputWindow() 
            { Prompt = "Название новой рубрики" };
        // Awaiting here means RetValue is read only after the dialog has closed.
        await input.ShowDialog(parentW);
        string res = input.RetValue;
    }

    private async void btnEdit_Click(object sender, RoutedEventArgs e)
    {
        var input = new GarbeTec.Views.InputWindow() 
            { Prompt = "Новое название рубрики" };
        await input.ShowDialog(parentW);
        string res = input.RetValue;
    }
}
