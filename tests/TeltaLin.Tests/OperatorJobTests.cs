/*
 * Works the operator's main window end to end. SignIn opens it and signs in, Register identifies a
 * caller by contract or phone, FindTown picks a destination, and Create and Send turn typed text
 * into a telegram through its review dialog. Show and Rows read a list tab's tree, and Row and
 * Select find a message there by a unique word in its text; this is how each test follows its own
 * telegrams across the send queue, the payment queue and the pocket. Register and find come before
 * create, and a list is shown before its rows are selected.
 */
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Models.TreeDataGrid;
using Avalonia.Controls.Primitives;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using TeltaLin.DAO;
using TeltaLin.Views;
using static TeltaLin.Models.json.MsgListRequestResult;
using static TeltaLin.Tests.TestEnv;

namespace TeltaLin.Tests;

/// <summary>The operator's jobs through the real MainWindow and its dialogs, against the stub server.</summary>
public class OperatorJobTests
{
    /// <summary>
    /// Looks up a control by name; the null-forgiving operator means a missing name fails at its
    /// first use rather than here.
    /// </summary>
    static T C<T>(Window w, string name) where T : Control => w.FindControl<T>(name)!;
    /// <summary>
    /// Reads a public property by reflection, so rows and items can be used without naming their
    /// types; an unknown name throws.
    /// </summary>
    static object P(object o, string name) => o.GetType().GetProperty(name)!.GetValue(o);
    /// <summary>
    /// "T" plus eight upper-case hex digits, e.g. "T1A2B3C4D", used to find one telegram by its
    /// text.
    /// </summary>
    static string Unique() => "T" + Guid.NewGuid().ToString("N")[..8].ToUpper();

    /// <summary>Opens the main window and signs in through its AuthWindow.</summary>
    static MainWindow SignIn(string password = "oper1pass")
    {
        WritePrefs();
        var main = new MainWindow();
        main.Show();
        var auth = Dialog<AuthWindow>(main);
        Type(auth, "txtLogin", "oper1");
        Type(auth, "txtPassword", password);
        Click(C<Button>(auth, "btnLogin"));
        return main;
    }

    /// <summary>
    /// The phone defaults to empty, so registering by contract alone also clears the phone box.
    /// </summary>
    static void Register(MainWindow m, string contract, string phone = "")
    {
        Type(m, "txtDogovor", contract);
        Type(m, "txtOperPhone", phone);
        Click(C<Button>(m, "btnRegister"));
    }

    /// <summary>
    /// The telegram tab is selected before the town is typed; an empty town makes this button open
    /// TownSelectorWindow, which later tests rely on.
    /// </summary>
    static void FindTown(MainWindow m, string town)
    {
        C<TabControl>(m, "tabMain").SelectedItem = C<TabItem>(m, "tiTelex");
        C<AutoCompleteBox>(m, "acbFindName").Text = town;
        Click(C<Button>(m, "btnFindLocation"));
    }

    /// <summary>Types the text, creates the telegram and returns its review dialog.</summary>
    static WindowTlxReview Create(MainWindow m, string text)
    {
        // The text is typed before Create, which returns the newest review dialog owned by the
        // main window.
        Type(m, "txtTlxText", text);
        Click(C<Button>(m, "btnCreateTlx"));
        return Dialog<WindowTlxReview>(m);
    }

    /// <summary>
    /// Sending closes the review, and one test checks that the caller's inputs are cleared
    /// afterwards.
    /// </summary>
    static void Send(WindowTlxReview review) => Click(C<Button>(review, "btnSendTlx"));

    /// <summary>Shows a list tab (its Show button) and returns the message rows.</summary>
    static List<object> Show(MainWindow m, string button, string grid)
    {
        // Clicking Show reloads the list, so the rows reflect the server's current state; Rows
        // alone reads what is already shown.
        Click(C<Button>(m, button));
        return Rows(m, grid);
    }

    /// <summary>
    /// Top-level items of the tree are messages; their chunks appear only after a row is expanded.
    /// </summary>
    static List<object> Rows(MainWindow m, string grid) => ((ITreeDataGridSource)C<TreeDataGrid>(m, grid).Source).Items.ToList();

    /// <summary>
    /// Returns the message_id of the first row whose chunk_text contains the text, or null when
    /// none does: FirstOrDefault yields a null object, and the cast to int? keeps it null.
    /// </summary>
    static int? Row(List<object> rows, string text) =>
        (int?)rows.Where(r => ((string)P(r, "chunk_text")).Contains(text)).Select(r => P(r, "message_id")).FirstOrDefault();

    /// <summary>
    /// Selects by index in the given rows, so they must come from the same tree in its current
    /// order; a text that is absent gives index -1.
    /// </summary>
    static void Select(MainWindow m, string grid, List<object> rows, string text) =>
        C<TreeDataGrid>(m, grid).RowSelection!.Select(new IndexPath(rows.FindIndex(r => ((string)P(r, "chunk_text")).Contains(text))));

    /// <summary>
    /// Picks an option by name; First throws if the list lacks that option.
    /// </summary>
    static void Kind(ListBox lb, string name) => lb.SelectedItem = lb.Items.First(k => P(k, "name") as string == name);

    /// <summary>
    /// Raises a KeyUp with Enter on the list itself, since the tests expect Enter to move the
    /// selected option to the other list.
    /// </summary>
    static void Enter(ListBox lb) => lb.RaiseEvent(new KeyEventArgs { RoutedEvent = InputElement.KeyUpEvent, Key = Key.Enter });

    static IEnumerable<string> Names(ItemsControl c) => c.Items.Select(k => (string)P(k, "name"));

    /// <summary>Gives the stored message with this text a second chunk and drops its VAT.</summary>
    static void SecondChunkNoVat(string text)
    {
        var msg = Db.All("messages").Last(x => x["chunks"]!.ToJsonString().Contains(text));
        // The added chunk has id 0 and serialNo 0, so the message now has two chunks to show as
        // children.
        msg["chunks"]!.AsArray().Add(new JsonObject { ["id"] = 0, ["serialNo"] = 0 });
        // Dropping ndsCost leaves the message without a VAT value, and the tests then expect the
        // total cells to be empty.
        msg.Remove("ndsCost");
    }

    /// <summary>Shows the grid's tab, expands the message row with this text and returns the
    /// "Всего с НДС" cells of that row and of its chunk row.</summary>
    static (string, string) TotalCells(MainWindow m, string tab, string grid, string text)
    {
        // The tab is selected so that its tree is laid out and its rows can be realised.
        C<TabControl>(m, "tabMain").SelectedItem = C<TabItem>(m, tab);
        var g = C<TreeDataGrid>(m, grid);
        // i is the message's row; once it is expanded, its first chunk row is at i + 1.
        int i = Rows(m, grid).FindIndex(r => ((string)P(r, "chunk_text")).Contains(text));
        ((IExpander)g.Rows![i]).IsExpanded = true;
        Pump();
        // Bringing the chunk row into view realises it, since TryGetCell finds only realised
        // cells; column 7 is "Всего с НДС".
        g.RowsPresenter!.BringIntoView(i + 1);
        return (((TreeDataGridTextCell)g.TryGetCell(7, i)!).Value, ((TreeDataGridTextCell)g.TryGetCell(7, i + 1)!).Value);
    }

    static void Udp(string text)
    {
        using var u = new UdpClient();
        // Sends one UTF-8 datagram to loopback on UdpPort; the tests then wait with Until instead
        // of checking at once.
        u.Send(Encoding.UTF8.GetBytes(text), new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, UdpPort));
    }

    [AvaloniaFact]
    public void SignIn_ShowsOperatorRegionsAndTariffNames()
    {
        var m = SignIn();
        // The title ends with the signed-in operator's name.
        Assert.EndsWith(" - Иванова А.А.", m.Title);
        Assert.Equal(3, C<ComboBox>(m, "cmbRegions").ItemCount);
        var pay = C<ComboBox>(m, "cmbPayQueueRegions");
        // The payment queue regions start with "Все регионы", and that entry is selected; index 3,
        // "Санкт-Петербург", is used by a later test.
        Assert.Equal(new[] { "Все регионы", "Москва", "Московская область", "Санкт-Петербург" }, Names(pay));
        Assert.Equal(0, pay.SelectedIndex);
        Assert.Equal(new[] { "Телеграмма по России", "Телеграмма в СНГ" }, Names(C<ListBox>(m, "lbTlxTarifNames")));
        Assert.Equal(new[] { "Объявление в газету" }, Names(C<ListBox>(m, "lbAdTarifNames")));
        m.Close();
    }

    [AvaloniaFact]
    public void WrongPassword_ShowsErrorAndKeepsDialog()
    {
        var m = SignIn("wrong");
        var auth = Dialog<AuthWindow>(m);
        Assert.False(auth.loggedin);
        Assert.True(auth.IsVisible);
        Assert.Contains("401", Dialog<InfoWindow>(auth).MsgContent);
        m.Close();
    }

    [AvaloniaFact]
    public void UdpAnswerCall_SelectsRegionAndFillsPhones_DropCallEndsCall_ListenerDisconnectFreesPort()
    {
        var m = SignIn();
        var aon = C<MaskedTextBox>(m, "txtAonPhone");
        // "AnswerCall: 4967654321 " is expected to fill both phone boxes as "(496) 765-43-21",
        // choose the region and switch to the subscriber tab.
        Udp("AnswerCall: 4967654321 ");
        Until(() => aon.Text.Contains("765"));
        Assert.Equal("(496) 765-43-21", C<MaskedTextBox>(m, "txtOperPhone").Text);
        Assert.Equal("Московская область", P(C<ComboBox>(m, "cmbRegions").SelectedItem, "name"));
        Assert.Same(C<TabItem>(m, "tiAbon"), C<TabControl>(m, "tabMain").SelectedItem);

        // Registering under a different phone keeps the answered number in the AON box and shows
        // the subscriber for 4967654322.
        Type(m, "txtOperPhone", "4967654322");
        Click(C<Button>(m, "btnRegister"));
        Assert.Equal("Сидоров Сергей Семёнович", C<TextBox>(m, "txtName").Text);
        Assert.Equal("(496) 765-43-21", aon.Text);
        Assert.Equal("(496) 765-43-22", C<MaskedTextBox>(m, "txtOperPhone").Text);
        // "DROPCALL" ends the call: the name empties, the clear button hides and the telegram tab
        // is disabled.
        Udp("DROPCALL");
        Until(() => C<TextBox>(m, "txtName").Text == "");
        Assert.False(C<Button>(m, "btnCallClear").IsVisible);
        Assert.False(C<TabItem>(m, "tiTelex").IsEnabled);
        m.Close();

        // Binding to port 0 borrows a free port number, which is released at once so the listener
        // can take it.
        var probe = new UdpClient(0);
        int port = ((System.Net.IPEndPoint)probe.Client.LocalEndPoint!).Port;
        probe.Close();
        var listener = new UDPListener();
        bool bound = false;
        listener.StateEvent += _ => bound = true;
        listener.ErrorEvent += _ => { };
        // StartListen runs on a background thread, and bound turns true once StateEvent fires.
        new Thread(() => listener.StartListen(port)) { IsBackground = true }.Start();
        Until(() => bound);
        listener.Disconnect();
        // Binding the same port again throws SocketException unless Disconnect released it, so
        // this line is the check.
        new UdpClient(port).Close();
    }

    [AvaloniaFact]
    public void RegisterByContract_ShowsSubscriberPaymentAndTelegramTab()
    {
        var m = SignIn();
        // Contract "Д-1001" is expected as a credit payer in Moscow, with the telegram tab enabled
        // and no telegram restriction shown.
        Register(m, "Д-1001");
        Assert.Equal("ООО «Ромашка»", C<TextBox>(m, "txtName").Text);
        Assert.Equal("7701234567", C<TextBox>(m, "txtINN").Text);
        Assert.Equal("(495) 123-45-67", C<MaskedTextBox>(m, "txtPayPhone").Text);
        Assert.Equal("КРЕДИТ", C<TextBlock>(m, "txtPayMethod").Text);
        Assert.Equal("Москва", P(C<ComboBox>(m, "cmbRegions").SelectedItem, "name"));
        Assert.True(C<TabItem>(m, "tiTelex").IsEnabled);
        Assert.True(C<Button>(m, "btnCallClear").IsVisible);
        Assert.False(C<StackPanel>(m, "tlxPermission").IsVisible);
        m.Close();
    }

    [AvaloniaFact]
    public void Restrictions_AdvertBanDisablesAdvertTab_TelegramBanShowsNotice()
    {
        var m = SignIn();
        // "Д-1002" bans adverts; registering "Д-1003" next bans telegrams and must also undo the
        // advert ban's disabled tab and notice.
        Register(m, "Д-1002");
        Assert.False(C<TabItem>(m, "tiAdvert").IsEnabled);
        Assert.True(C<StackPanel>(m, "advPermission").IsVisible);
        Assert.Contains("Задолженность по объявлениям", C<TextBlock>(m, "txtAdvRestriction").Text);
        Assert.False(C<StackPanel>(m, "tlxPermission").IsVisible);

        Register(m, "Д-1003");
        Assert.True(C<TabItem>(m, "tiAdvert").IsEnabled);
        Assert.False(C<StackPanel>(m, "advPermission").IsVisible);
        Assert.True(C<StackPanel>(m, "tlxPermission").IsVisible);
        Assert.Contains("Превышен лимит кредита", C<TextBlock>(m, "txtTlxRestriction").Text);
        m.Close();
    }

    [AvaloniaFact]
    public void PostOffice_WithoutRegionSaysSo_WithRegionRegistersCall()
    {
        var m = SignIn();
        // With no region chosen, the post office button only shows a hint.
        Click(C<Button>(m, "btnPostOffice"));
        var info = Dialog<InfoWindow>(m);
        Assert.Equal("Сначала выберите регион.", info.MsgContent);
        info.Close();

        // Region index 1 offers one post office; selecting it registers that office as the caller,
        // paying on credit.
        C<ComboBox>(m, "cmbRegions").SelectedIndex = 1;
        Click(C<Button>(m, "btnPostOffice"));
        var po = Dialog<POSelectorWindow>(m);
        Assert.Equal(new[] { "ОПС Химки 141400" }, C<DataGrid>(po, "dgPlaces").ItemsSource.Cast<object>().Select(p => (string)P(p, "name")));
        Click(C<Button>(po, "btnSelect"));
        Assert.Equal("ОПС Химки 141400: Отделение связи", C<TextBox>(m, "txtName").Text);
        Assert.Contains("КРЕДИТ", C<TextBlock>(m, "txtAbonent").Text);
        Assert.True(C<TabItem>(m, "tiTelex").IsEnabled);
        m.Close();
    }

    [AvaloniaFact]
    public void CallClear_EndsCallAndClearsForm()
    {
        var m = SignIn();
        Register(m, "Д-1002");
        // Clearing ends the call: the name, pay method and pay phone empty, the telegram tab is
        // disabled and the clear button hides.
        Click(C<Button>(m, "btnCallClear"));
        Assert.Equal("", C<TextBox>(m, "txtName").Text);
        Assert.Equal("", C<TextBlock>(m, "txtPayMethod").Text);
        Assert.DoesNotContain("765", C<MaskedTextBox>(m, "txtPayPhone").Text ?? "");
        Assert.False(C<TabItem>(m, "tiTelex").IsEnabled);
        Assert.False(C<Button>(m, "btnCallClear").IsVisible);
        m.Close();
    }

    [AvaloniaFact]
    public void FindTown_ByNameAndInSelector_LoadsTariffAndCategories()
    {
        var m = SignIn();
        Register(m, "Д-1001");
        FindTown(m, "Химки");
        Assert.Equal("Химки", C<TextBox>(m, "txtTownName").Text);
        // Химки is expected with code 701, no warning, two categories and three options.
        Assert.Equal("701", C<TextBox>(m, "txtTlxCode").Text);
        Assert.False(C<TextBlock>(m, "txtTlxWarning").IsVisible);
        Assert.Equal(new[] { "Обычная", "Срочная" }, Names(C<ComboBox>(m, "cmbTlxCategory")));
        Assert.Equal(new[] { "уведомление", "доставка к сроку", "копия" }, Names(C<ListBox>(m, "lbKindAvailable")));

        // An empty town opens TownSelectorWindow instead of searching directly.
        FindTown(m, "");
        var ts = Dialog<TownSelectorWindow>(m);
        var countries = C<ComboBox>(ts, "cmbCountryList");
        countries.SelectedItem = countries.Items.First(c => (string)P(c, "name") == "Армения");
        // Armenia finds nothing, and no message box opens over the selector.
        Click(C<Button>(ts, "btnFind"));
        Assert.Empty(ts.OwnedWindows);
        countries.SelectedItem = countries.Items.First(c => (string)P(c, "name") == "Беларусь");
        Click(C<Button>(ts, "btnFind"));
        C<DataGrid>(ts, "dgPlaces").SelectedIndex = 0;
        // Belarus's first place is Минск, with code 702, and it is shown with a warning.
        Click(C<Button>(ts, "btnOK"));
        Assert.Equal("Минск", C<TextBox>(m, "txtTownName").Text);
        Assert.Equal("702", C<TextBox>(m, "txtTlxCode").Text);
        Assert.True(C<TextBlock>(m, "txtTlxWarning").IsVisible);
        m.Close();
    }

    [AvaloniaFact]
    public void CategoryAndOptions_DoubleClickAndEnterMoveOptions_WholeKindIds()
    {
        var m = SignIn();
        Register(m, "Д-1001");
        FindTown(m, "Химки");
        Pump();
        var avail = C<ListBox>(m, "lbKindAvailable");
        var chosen = C<ListBox>(m, "lbKindSelected");
        // The point 5,5 inside the first option's container is translated to window coordinates
        // for the mouse.
        var item = avail.ContainerFromIndex(0)!;
        var at = item.TranslatePoint(new Point(5, 5), m)!.Value;
        // Two press-and-release pairs at the same point make a double click, which is expected to
        // move "уведомление" to the chosen list and enable txtReceipt.
        m.MouseDown(at, MouseButton.Left);
        m.MouseUp(at, MouseButton.Left);
        m.MouseDown(at, MouseButton.Left);
        m.MouseUp(at, MouseButton.Left);
        Pump();
        Assert.Equal(new[] { "уведомление" }, Names(chosen));
        Assert.True(C<TextBox>(m, "txtReceipt").IsEnabled);

        // Enter on "доставка к сроку" adds it and enables txtDelivery, after which no option is
        // left to choose.
        Kind(avail, "доставка к сроку");
        Enter(avail);
        Assert.Equal(2, chosen.ItemCount);
        Assert.True(C<TextBox>(m, "txtDelivery").IsEnabled);
        Assert.Empty(avail.Items);

        // Taking "уведомление" back is expected to empty the chosen list, restore all three
        // options and disable txtReceipt.
        Kind(chosen, "уведомление");
        Enter(chosen);
        Assert.Equal(0, chosen.ItemCount);
        Assert.Equal(3, avail.ItemCount);
        Assert.False(C<TextBox>(m, "txtReceipt").IsEnabled);

        // In Минск with category 1, the option "нарочным" is offered; moving it leaves only
        // "уведомление" available.
        FindTown(m, "Минск");
        Assert.Equal(new[] { "уведомление", "доставка к сроку", "копия" }, Names(avail));
        C<ComboBox>(m, "cmbTlxCategory").SelectedIndex = 1;
        Kind(avail, "нарочным");
        Enter(avail);
        Assert.Equal(new[] { "уведомление" }, Names(avail));
        m.Close();
    }

    [AvaloniaFact]
    public void CategoryChange_PricesTheNewCategoryNotTheOldOptions_RejectedOptionKeepsTheService()
    {
        var m = SignIn();
        Register(m, "Д-1001");
        FindTown(m, "Химки");
        var avail = C<ListBox>(m, "lbKindAvailable");
        Kind(avail, "уведомление");
        Enter(avail);
        // The category changes after the option is chosen, and the review's charges must come from
        // price ids 1 and 2.
        C<ComboBox>(m, "cmbTlxCategory").SelectedIndex = 1;
        var review = Create(m, "СРОЧНО");
        var lines = C<DataGrid>(review, "dgCharges").ItemsSource.Cast<BillChargeDetail>();
        Assert.Equal(new int?[] { 1, 2 }, lines.Select(l => l.priceId));
        // Cancel closes the review without sending.
        Click(C<Button>(review, "btnCancel"));

        FindTown(m, "Минск");
        Kind(avail, "уведомление");
        Enter(avail);
        // In Минск, choosing "копия" after "уведомление" is refused with a message; OK dismisses
        // it, "уведомление" stays chosen, and the charges use price ids 2 and 3.
        Kind(avail, "копия");
        Enter(avail);
        Answer("OK");
        Assert.Equal(new[] { "уведомление" }, Names(C<ListBox>(m, "lbKindSelected")));
        review = Create(m, "С УВЕДОМЛЕНИЕМ");
        lines = C<DataGrid>(review, "dgCharges").ItemsSource.Cast<BillChargeDetail>();
        Assert.Equal(new int?[] { 2, 3 }, lines.Select(l => l.priceId));
        Click(C<Button>(review, "btnCancel"));
        m.Close();
    }

    [AvaloniaFact]
    public void CreateTelegram_EmptyTextOpensReview_PricedInReview_CreditToSendQueue_AdvanceToPaymentQueue()
    {
        var m = SignIn();
        Register(m, "Д-1001");
        FindTown(m, "Химки");
        // Create with empty text still opens a review, which is cancelled here.
        Click(C<Button>(m, "btnCreateTlx"));
        Click(C<Button>(Dialog<WindowTlxReview>(m), "btnCancel"));
        string credit = Unique(), advance = Unique();
        Type(m, "txtAddressee", "ПЕТРОВУ");
        Type(m, "txtTlxNote", "вручить лично");
        // The review shows the text, the note in upper case, a word count containing 2, and
        // charges totalling 9.
        var review = Create(m, "ПОЗДРАВЛЯЮ " + credit);
        Assert.Contains("ПОЗДРАВЛЯЮ " + credit, C<TextBox>(review, "txtTlxText").Text);
        Assert.Equal("ВРУЧИТЬ ЛИЧНО", C<TextBox>(review, "txtTlxNote").Text);
        Assert.Contains("2", C<TextBlock>(review, "txtWordCount").Text);
        Assert.Equal(9m, C<DataGrid>(review, "dgCharges").ItemsSource.Cast<BillChargeDetail>().Sum(l => l.billCost));
        Send(review);
        Assert.False(review.IsVisible);
        // After sending, the text, addressee, note and code boxes are empty.
        Assert.All(new[] { "txtTlxText", "txtAddressee", "txtTlxNote", "txtTlxCode" }, t => Assert.Equal("", C<TextBox>(m, t).Text));

        // A caller identified by phone 4991234567, with no contract, pays in advance.
        Register(m, "", "4991234567");
        Assert.Equal("АВАНС", C<TextBlock>(m, "txtPayMethod").Text);
        FindTown(m, "Химки");
        Send(Create(m, advance));

        var queue = Show(m, "btnQueueShow", "tdgQueue");
        var pay = Show(m, "btnPayQueueShow", "tdgPayQueue");
        // Credit telegrams go only to the send queue, and advance telegrams only to the payment
        // queue.
        Assert.NotNull(Row(queue, credit));
        Assert.Null(Row(pay, credit));
        Assert.NotNull(Row(pay, advance));
        Assert.Null(Row(queue, advance));
        m.Close();
    }

    [AvaloniaFact]
    public void SendQueue_EditSavesUnderItsId_ShortPhoneChunksAndNoVatListed_DeleteToPocket_SendEndsCall()
    {
        var m = SignIn();
        Register(m, "Д-1001");
        FindTown(m, "Химки");
        Kind(C<ListBox>(m, "lbKindAvailable"), "уведомление");
        Enter(C<ListBox>(m, "lbKindAvailable"));
        // The post code and option are set here so that the edit can be checked to reload them.
        Type(m, "txtPostCode", "141400");
        string a = Unique(), b = Unique();
        Send(Create(m, a));

        var rows = Show(m, "btnQueueShow", "tdgQueue");
        int id = Row(rows, a)!.Value;
        Select(m, "tdgQueue", rows, a);
        // Editing loads the message id, the post code and the options back into the form.
        Click(C<Button>(m, "btnQueueEdit"));
        Assert.Equal(id.ToString(), C<TextBlock>(m, "txtMessageId").Text);
        Assert.Equal("141400", C<TextBox>(m, "txtPostCode").Text);
        Assert.Equal(new[] { "уведомление" }, Names(C<ListBox>(m, "lbKindSelected")));
        // Sending the edited text saves it under the same id, leaving one row that contains the
        // word.
        Send(Create(m, a + " ИЗМЕНЕНО"));
        rows = Show(m, "btnQueueShow", "tdgQueue");
        Assert.Equal(id, Row(rows, a + " ИЗМЕНЕНО"));
        Assert.Single(rows, r => ((string)P(r, "chunk_text")).Contains(a));

        Select(m, "tdgQueue", rows, a);
        // Deleting moves the message to the pocket, under its id.
        Click(C<Button>(m, "btnQueueDelete"));
        Assert.Null(Row(Rows(m, "tdgQueue"), a));
        Assert.Equal(id, Row(Show(m, "btnPocketShow", "tdgPocket"), a));

        // The short phone "4951234" is registered before telegram b, which then gets a second
        // chunk and no VAT.
        Register(m, "Д-1001", "4951234");
        Send(Create(m, b));
        SecondChunkNoVat(b);
        Assert.NotNull(Row(Show(m, "btnQueueShow", "tdgQueue"), b));
        // The total cells of both the message row and its chunk row are expected to be empty.
        Assert.Equal((null, null), TotalCells(m, "tiQueue", "tdgQueue", b));
        Click(C<Button>(m, "btnQueueSend"));
        // "Да" confirms sending the queue; the call then ends and the current call text empties.
        Answer("Да");
        Assert.Null(Row(Rows(m, "tdgQueue"), b));
        Assert.False(C<Button>(m, "btnCallClear").IsVisible);
        Assert.Equal("", C<TextBlock>(m, "txtCurrCall").Text);
        m.Close();
    }

    [AvaloniaFact]
    public void PaymentQueue_ByDatesAndRegion_ChunksAndNoVatListed_SendOnAfterPayment_Delete()
    {
        var m = SignIn();
        Register(m, "", "4991234568");
        FindTown(m, "Химки");
        string a = Unique(), b = Unique();
        Send(Create(m, a));
        Send(Create(m, b));
        // Telegram a gets a second chunk and no VAT before the queue is shown.
        SecondChunkNoVat(a);

        var regions = C<ComboBox>(m, "cmbPayQueueRegions");
        // Region index 3, "Санкт-Петербург", is expected to hide a.
        regions.SelectedIndex = 3;
        Assert.Null(Row(Show(m, "btnPayQueueShow", "tdgPayQueue"), a));
        // With yesterday as the end date and Moscow as the region, a stays hidden; clearing the
        // start date keeps it hidden too.
        C<CalendarDatePicker>(m, "dtPayQueue2").SelectedDate = DateTime.Today.AddDays(-1);
        regions.SelectedIndex = 1;
        Assert.Null(Row(Show(m, "btnPayQueueShow", "tdgPayQueue"), a));
        C<CalendarDatePicker>(m, "dtPayQueue1").SelectedDate = null;
        Assert.Null(Row(Show(m, "btnPayQueueShow", "tdgPayQueue"), a));
        // Today as both bounds, with Moscow still selected, lists both telegrams.
        C<CalendarDatePicker>(m, "dtPayQueue1").SelectedDate = DateTime.Today;
        C<CalendarDatePicker>(m, "dtPayQueue2").SelectedDate = DateTime.Today;
        var rows = Show(m, "btnPayQueueShow", "tdgPayQueue");
        Assert.NotNull(Row(rows, b));
        Assert.Equal((null, null), TotalCells(m, "tiPayQueue", "tdgPayQueue", a));

        Select(m, "tdgPayQueue", rows, a);
        // Sending from the payment queue reopens the review with the telegram's text.
        Click(C<Button>(m, "btnPayQueueSend"));
        var review = Dialog<WindowTlxReview>(m);
        Assert.Contains(a, C<TextBox>(review, "txtTlxText").Text);
        Send(review);
        rows = Rows(m, "tdgPayQueue");
        Assert.Null(Row(rows, a));
        // After the send, a leaves the payment queue and the send button is disabled, since
        // nothing is selected.
        Assert.False(C<Button>(m, "btnPayQueueSend").IsEnabled);

        Select(m, "tdgPayQueue", rows, b);
        Click(C<Button>(m, "btnPayQueueDelete"));
        Assert.Null(Row(Rows(m, "tdgPayQueue"), b));
        // Telegram a is now in the send queue, and the deleted b is in the pocket.
        Assert.NotNull(Row(Show(m, "btnQueueShow", "tdgQueue"), a));
        Assert.NotNull(Row(Show(m, "btnPocketShow", "tdgPocket"), b));
        m.Close();
    }

    [AvaloniaFact]
    public void Pocket_ShowEditSavesThatMessage_Delete()
    {
        var m = SignIn();
        Register(m, "Д-1001");
        FindTown(m, "Химки");
        string queued = Unique(), pocket = Unique();
        Send(Create(m, queued));
        Send(Create(m, pocket));
        var rows = Show(m, "btnQueueShow", "tdgQueue");
        Select(m, "tdgQueue", rows, pocket);
        Click(C<Button>(m, "btnQueueDelete"));
        // A queued message is opened for editing before the pocket edit, to check that the pocket
        // edit takes its place.
        Select(m, "tdgQueue", rows = Show(m, "btnQueueShow", "tdgQueue"), queued);
        Click(C<Button>(m, "btnQueueEdit"));

        rows = Show(m, "btnPocketShow", "tdgPocket");
        int id = Row(rows, pocket)!.Value;
        Select(m, "tdgPocket", rows, pocket);
        Click(C<Button>(m, "btnPocketEdit"));
        // The form now holds the pocket message's id.
        Assert.Equal(id.ToString(), C<TextBlock>(m, "txtMessageId").Text);
        Send(Create(m, pocket + " ИЗМЕНЕНО"));
        rows = Show(m, "btnPocketShow", "tdgPocket");
        Assert.Equal(id, Row(rows, pocket + " ИЗМЕНЕНО"));
        // The queued message is still in the queue after the pocket save.
        Assert.NotNull(Row(Show(m, "btnQueueShow", "tdgQueue"), queued));

        Select(m, "tdgPocket", rows, pocket);
        Click(C<Button>(m, "btnPocketDelete"));
        Assert.Null(Row(Rows(m, "tdgPocket"), pocket));
        // After the deletion nothing is selected, and Edit is disabled.
        Assert.False(C<Button>(m, "btnPocketEdit").IsEnabled);
        m.Close();
    }

    [AvaloniaFact]
    public void SessionEndedOnServer_EditSendFindAndPostOffice_ShowTheError()
    {
        var m = SignIn();
        Register(m, "", "4991234569");
        FindTown(m, "Химки");
        string paid = Unique(), queued = Unique(), pocket = Unique();
        // Telegram paid is sent by an advance caller, while queued and pocket are sent by a credit
        // caller, so each list has one row to select.
        Send(Create(m, paid));
        Register(m, "Д-1001");
        Send(Create(m, queued));
        Send(Create(m, pocket));
        var rows = Show(m, "btnQueueShow", "tdgQueue");
        Select(m, "tdgQueue", rows, pocket);
        Click(C<Button>(m, "btnQueueDelete"));
        Select(m, "tdgQueue", Rows(m, "tdgQueue"), queued);
        // Rows are selected in all three lists and both selectors are opened first, so that each
        // action below has something to act on and is expected to report 401.
        Select(m, "tdgPayQueue", Show(m, "btnPayQueueShow", "tdgPayQueue"), paid);
        Select(m, "tdgPocket", Show(m, "btnPocketShow", "tdgPocket"), pocket);
        FindTown(m, "");
        var ts = Dialog<TownSelectorWindow>(m);
        Click(C<Button>(m, "btnPostOffice"));
        var po = Dialog<POSelectorWindow>(m);

        Db.Sessions.Clear();
        Click(C<Button>(ts, "btnFind"));
        // Find in the town selector reports 401 in a box owned by the selector.
        Assert.Contains("401", Dialog<InfoWindow>(ts).MsgContent);
        Click(C<Button>(ts, "btnCancel"));
        Click(C<Button>(po, "btnSelect"));
        // Exactly two 401 messages owned by the main window are expected at this point.
        Assert.Equal(2, m.OwnedWindows.OfType<InfoWindow>().Count(w => w.MsgContent.Contains("401")));
        // A town name makes btnFindLocation search directly instead of opening the selector.
        C<AutoCompleteBox>(m, "acbFindName").Text = "Химки";
        foreach (var button in new[] { "btnQueueEdit", "btnQueueSend", "btnPayQueueSend", "btnPocketEdit", "btnFindLocation" })
        {
            // Earlier boxes are closed so that Dialog returns the one raised by this button.
            foreach (var w in m.OwnedWindows.OfType<InfoWindow>().ToList()) w.Close();
            Click(C<Button>(m, button));
            // btnQueueSend asks for confirmation first, and "Да" lets it go on.
            if (button == "btnQueueSend") Answer("Да");
            Assert.Contains("401", Dialog<InfoWindow>(m).MsgContent);
        }
        // An empty town opens the selector, which shows a 401 box as soon as it opens.
        FindTown(m, "");
        Assert.Contains("401", Dialog<InfoWindow>(Dialog<TownSelectorWindow>(m)).MsgContent);
        m.Close();
    }

    [AvaloniaFact]
    public void AdvertClear_EmptiesTheAdvertInputs()
    {
        var m = SignIn();
        Type(m, "txtAdvText", "СДАМ КВАРТИРУ");
        Type(m, "txtAdvNote", "ДО ПЯТНИЦЫ");
        // Clearing empties both the advert text and its note.
        Click(C<Button>(m, "btnAdvClear"));
        Assert.Equal("", C<TextBox>(m, "txtAdvText").Text);
        Assert.Equal("", C<TextBox>(m, "txtAdvNote").Text);
        m.Close();
    }
}
