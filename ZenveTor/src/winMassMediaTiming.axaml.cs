/*
 * Dialog for a timing entry: a date range, a start and end weekday, block and forbid text, and a
 * note. Each property reads and writes its control directly. OK closes with the result "OK".
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;

namespace ZenveTor;

public partial class winMassMediaTiming : Window
{
    public winMassMediaTiming()
    {
        InitializeComponent();
        // Both combo boxes share the one static Days array, so a day is selected by passing the
        // same string, e.g. "Среда".
        cmbDOWstart.ItemsSource = Days;
        cmbDOWend.ItemsSource = Days;
    }

    public static readonly string[] Days = ["Понедельник", "Вторник", "Среда", "Четверг", "Пятница", "Суббота", "Воскресенье"];

    /// <summary>
    /// SelectedDate is a DateTimeOffset, so reading it drops the offset and keeps only the DateTime
    /// part. Assigning relies on the implicit DateTime-to-DateTimeOffset conversion.
    /// </summary>
    public DateTime? dateFrom { get => dtStart.SelectedDate?.DateTime; set => dtStart.SelectedDate = value; }
    public DateTime? dateTo { get => dtEnd.SelectedDate?.DateTime; set => dtEnd.SelectedDate = value; }
    public string dayFrom { get => cmbDOWstart.SelectedItem as string; set => cmbDOWstart.SelectedItem = value; }
    public string dayTo { get => cmbDOWend.SelectedItem as string; set => cmbDOWend.SelectedItem = value; }
    public string blockAt { get => txtBlock.Text; set => txtBlock.Text = value; }
    public string forbidAt { get => txtForbid.Text; set => txtForbid.Text = value; }
    public string note { get => txtComment.Text; set => txtComment.Text = value; }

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
