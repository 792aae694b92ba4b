/*
 * Drives the archive workstation's main window. SignedIn signs in through its dialog, which fills
 * the state, tariff, region and post office filters; Show types a phone and presses Show to load
 * the archive tree. The tree's source is read back for rows, totals and selection, and its
 * realised rows for colours and cell texts. QueryLog captures the query strings the window writes
 * through Trace, so a test can check which filters were sent.
 */
using System.Diagnostics;
using Avalonia.Controls;
using Avalonia.Controls.Models.TreeDataGrid;
using Avalonia.Controls.Primitives;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Avalonia.VisualTree;
using GarbeTec.DAO;
using GarbeTec.Models;
using GarbeTec.Views;
using TeltaLin.Views;
using static GarbeTec.Tests.TestEnv;
using ArchiveWindow = TlxKSSARM.Views.MainWindow;

namespace GarbeTec.Tests;

/// <summary>The archive workstation (TlxKSSARM): sign-in, filter lists, the archive tree and its query.</summary>
public class ArchiveTests
{
    /// <summary>The archive window signed in through its own sign-in dialog as oper1.</summary>
    static ArchiveWindow SignedIn()
    {
        var main = new ArchiveWindow { Width = 1400, Height = 900 };
        main.Show();
        var auth = Dialog<AuthWindow>(main);
        Type(auth, "txtLogin", "oper1");
        Type(auth, "txtPassword", "oper1pass");
        Click(auth.FindControl<Button>("btnLogin")!);
        return main;
    }

    static T C<T>(Window w, string name) where T : Control => w.FindControl<T>(name)!;

    /// <summary>Shows the archive for a phone typed into the masked box; returns the tree source.</summary>
    static HierarchicalTreeDataGridSource<jsonArchiveItem> Show(ArchiveWindow main, string phone)
    {
        C<MaskedTextBox>(main, "txtPhone").Text = phone;
        Click(C<Button>(main, "btnShowArchive"));
        // UpdateLayout realises the tree so its source and rows exist before they are read.
        main.UpdateLayout();
        return (HierarchicalTreeDataGridSource<jsonArchiveItem>)C<TreeDataGrid>(main, "tdgArchive").Source;
    }

    /// <summary>Collects the archive queries the window writes to the debug output.</summary>
    sealed class QueryLog : TraceListener
    {
        /// <summary>
        /// Only lines starting with "dateFrom=" are kept, so other trace output does not disturb
        /// the single-query assertions.
        /// </summary>
        public readonly List<string> Lines = [];
        /// <summary>
        /// Registering in the constructor lets a using scope cover exactly the clicks whose queries
        /// are wanted.
        /// </summary>
        public QueryLog() => Trace.Listeners.Add(this);
        public override void Write(string message) { }
        public override void WriteLine(string message) { if (message.StartsWith("dateFrom=")) Lines.Add(message); }
        /// <summary>
        /// Removing itself from Trace.Listeners on dispose keeps later tests from feeding this log.
        /// </summary>
        protected override void Dispose(bool disposing) { Trace.Listeners.Remove(this); base.Dispose(disposing); }
    }

    [AvaloniaFact]
    public void FailedSignIn_ClosesWithoutLoadingLists()
    {
        var main = new ArchiveWindow();
        main.Show();
        var auth = Dialog<AuthWindow>(main);
        Type(auth, "txtLogin", "oper1");
        Type(auth, "txtPassword", "wrong");
        Click(auth.FindControl<Button>("btnLogin")!);
        // Closing the error and then the sign-in dialog ends the failed sign-in; the window is
        // then expected closed, with no state list loaded.
        Dialog<InfoWindow>(auth).Close();
        auth.Close();
        Pump();

        Assert.False(main.IsVisible);
        Assert.Null(C<ComboBox>(main, "cmbState").ItemsSource);
    }

    [AvaloniaFact]
    public void SignIn_FillsFilterListsShowingNames()
    {
        var main = SignedIn();
        foreach (var (name, all) in new[] { ("cmbState", "Все состояния"), ("cmbTariff", "Все тарифы"),
                     ("cmbRegion", "Все регионы"), ("cmbFGPlaces", "Все почтовые отделения") })
        {
            var cmb = C<ComboBox>(main, name);
            // Each filter has more than one item and shows its "all" entry as its current text.
            Assert.True(cmb.ItemCount > 1);
            Assert.Contains(cmb.GetVisualDescendants().OfType<TextBlock>(), t => t.Text == all);
        }
        var states = C<ComboBox>(main, "cmbState");
        states.IsDropDownOpen = true;
        Pump();
        // Opening the drop-down realises the item containers; index 4 must show the state name
        // "Отправлена".
        Assert.Contains(states.ContainerFromIndex(4)!.GetVisualDescendants().OfType<TextBlock>(), t => t.Text == "Отправлена");
        main.Close();
    }

    [AvaloniaFact]
    public void Show_LoadsArchiveAsColouredTreeWithTotal()
    {
        var main = SignedIn();
        var src = Show(main, "4950000101");

        // Top-level rows come as message 2, then message 1; the last holds a single chunk, serial
        // 9002.
        Assert.Equal(new int?[] { 2, 1 }, src.Items.Select(i => i.message_id));
        Assert.Equal("9002", src.Items.Last().chunks.Single().full_serial);
        // The expected text uses the same format string, so the digit separators match the current
        // culture.
        Assert.Equal($" Всего: 2/2, сумма: {123.60m:#,#0.00}", C<TextBlock>(main, "txtTotal").Text);
        // Expanding the second message realises its chunk rows, so their colours can be read.
        src.Expand(new IndexPath(1));
        main.UpdateLayout();
        var rows = C<TreeDataGrid>(main, "tdgArchive").GetVisualDescendants().OfType<TreeDataGridRow>()
            .Select(r => (((jsonArchiveItem)r.DataContext).full_serial, r.Background)).ToList();
        Assert.Contains(("9003", Brushes.Aqua), rows);
        Assert.Contains(("9001", Brushes.Yellow), rows);
        Assert.Contains(("9002", Brushes.Yellow), rows);
        main.Close();
    }

    [AvaloniaFact]
    public void SelectingRows_ShowsCountSumTextAndNotification()
    {
        var main = SignedIn();
        var src = Show(main, "4950000101");
        src.Expand(new IndexPath(1));
        // Selecting message row 1 and its first chunk gives two selected items, whose sum is
        // 64.80.
        src.RowSelection!.Select(new IndexPath(1));
        src.RowSelection.Select(new IndexPath(1, 0));
        Pump();

        Assert.Equal($" Выбрано: 2, сумма: {64.80m:#,#0.00}", C<TextBlock>(main, "txtSelectedTlx").Text);
        Assert.Contains("ПОЗДРАВЛЯЕМ ЮБИЛЕЕМ", C<TextBox>(main, "tlgText").Text);
        Assert.Equal("МОСКВА ТВЕРСКАЯ 1 ИВАНОВУ", C<TextBox>(main, "txtNotification").Text);
        main.Close();
    }

    [AvaloniaFact]
    public void Radios_ShowSearchPanelAndSwitchCorrespondenceColumns()
    {
        var main = SignedIn();
        var panel = C<StackPanel>(main, "spRequestParams");
        var grid = C<DataGrid>(main, "dgOfficialCorrespondence");

        // rb5 shows the search parameter panel, and rb2 hides it.
        C<RadioButton>(main, "rb5").IsChecked = true;
        Assert.True(panel.IsVisible);
        C<RadioButton>(main, "rb2").IsChecked = true;
        Assert.False(panel.IsVisible);
        C<RadioButton>(main, "rb2_2").IsChecked = true;
        // rb2_2 and rb2_1 swap the correspondence grid's columns: 8 starting with "Кассовый #"
        // versus 7 starting with "Индекс".
        Assert.Equal(("Кассовый #", 8), (grid.Columns[0].Header, grid.Columns.Count));
        C<RadioButton>(main, "rb2_1").IsChecked = true;
        Assert.Equal(("Индекс", 7), (grid.Columns[0].Header, grid.Columns.Count));
        main.Close();
    }

    [AvaloniaFact]
    public void AllEntries_SendNoFilter()
    {
        var main = SignedIn();
        using var log = new QueryLog();
        Click(C<Button>(main, "btnShowArchive"));

        // With no filter set, the only query carries today's date in yyyy.MM.dd form as both
        // bounds, plus size=100.
        var day = DateTime.Today.ToString("yyyy.MM.dd");
        Assert.Equal($"dateFrom={day}&dateTo={day}&size=100", log.Lines.Single());
        main.Close();
    }

    [AvaloniaFact]
    public void PhoneMask_IsStripped_FindsUnsentOperatorTelegram()
    {
        var main = SignedIn();
        string phone = "49" + Random.Shared.Next(10000000, 99999999);
        // A call, a message and its save are posted, leaving an unsent telegram for this random
        // phone.
        HTTPUtils.PostRequest("calls/create", new { callPhone = phone });
        HTTPUtils.PostRequest("messages", new { serviceId = 1, msgText = "ЖДУ ОТВЕТА" });
        HTTPUtils.PostRequest("messages/current/save", null);
        using var log = new QueryLog();
        var src = Show(main, phone);

        // The ampersands on both sides show that the phone went into the query as bare digits
        // between other parameters.
        Assert.Contains($"&payPhone={phone}&", log.Lines.Single());
        var row = Assert.Single(src.Items);
        Assert.Equal(("Ожидает оплаты", null), (row.state_name, row.sended));
        // An unsent row leaves its sending time and channel empty instead of 01.01.0001 and 0.
        var cells = C<TreeDataGrid>(main, "tdgArchive").GetVisualDescendants().OfType<TreeDataGridTextCell>().Select(c => c.Value).ToList();
        Assert.Contains("Ожидает оплаты", cells);
        // No cell may show "0" or a year 0001.
        Assert.DoesNotContain(cells, v => v is "0" || v?.Contains("0001") == true);
        main.Close();
    }
}
