/*
 * Dialog that loads the rubric list from the "media/rubrics" HTTP endpoint when built and exposes
 * the name, mark and chosen rubric id as properties. OK closes with the result "OK".
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System.Collections.Generic;
using GarbeTec.DAO;
using ZenveTor.Models;

namespace ZenveTor;

public partial class winMassMediaRubrics : Window
{
    public winMassMediaRubrics()
    {
        InitializeComponent();
        // The request is skipped in the designer previewer, so the list stays empty there.
        if (!Design.IsDesignMode)
            rubricInnerList.ItemsSource = HTTPUtils.GetRequest<List<Rubric>>("media/rubrics");
    }

    public string name { get => rubricName.Text; set => rubricName.Text = value; }
    public string mark { get => rubricMark.Text; set => rubricMark.Text = value; }
    public int? rubricId
    {
        get => (rubricInnerList.SelectedItem as Rubric)?.id;
        // A value with no matching id, or a list that was never loaded, sets the selection to
        // null.
        set => rubricInnerList.SelectedItem = (rubricInnerList.ItemsSource as List<Rubric>)?.Find(r => r.id == value);
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
        Close("OK");
    }

    /// <summary>
    /// Wired from the XAML Click attribute; closes without setting any dialog result.
    /// </summary>
    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
