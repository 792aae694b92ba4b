/*
 * Builds the main window's visual tree in code rather than markup. InitializeComponent creates one
 * name scope, asks each Build…Tab method for a tab, then attaches the scope to the window and
 * completes it. The Build methods create controls and position them in grid cells through Place or
 * RightCaption. They pass each control the rest of the class needs to reach through Register,
 * which names it, stores it in the scope and returns it for assignment to a field. Static helpers
 * produce the repeated pieces: journal sub-tabs with a date range, command rows, prefilled combo
 * boxes and text columns.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using Avalonia;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Platform;

namespace TlxKSSARM.Views;

public partial class MainWindow : Window
{
    /// <summary>
    /// Shared by several combo boxes. ItemsComboBox wraps each string in a new ComboBoxItem on
    /// every call, so reusing the array never makes two combos share one item control.
    /// </summary>
    private static readonly string[] PlaceItems = { "Все места приема", "По телефону", "От почты" };
    /// <summary>
    /// Print options used by three journal sub-tabs. Each use gets its own item controls through
    /// ItemsComboBox.
    /// </summary>
    private static readonly string[] PrintItems = { "Журнал уведомлений", "Копии сообщений (все)", "Копии сообщений (только выделенные)" };

    /// <summary>
    /// These fields are declared null! because they are assigned only while InitializeComponent
    /// runs. Code that reads them before that call returns would get null.
    /// </summary>
    private TabItem tiArchive = null!;
    private CalendarDatePicker dt1 = null!;
    private CalendarDatePicker dt2 = null!;
    private ComboBox cmbState = null!;
    private ComboBox cmbTariff = null!;
    private ComboBox cmbPlace = null!;
    private ComboBox cmbRegion = null!;
    private MaskedTextBox txtPhone = null!;
    private TextBox txtSerialNo = null!;
    private ComboBox cmbFGPlaces = null!;
    private Button btnShowArchive = null!;
    private TextBlock txtTotal = null!;
    private TextBlock txtSelectedTlx = null!;
    private TreeDataGrid tdgArchive = null!;
    private TextBox txtNotification = null!;
    private TextBox tlgText = null!;
    private ComboBox cmbStateCopies = null!;
    private ComboBox cmbPrint = null!;
    private Button btnStateCopies = null!;
    private ComboBox cmbRegionReceipt = null!;
    private Button btnReceipt = null!;
    private ComboBox cmbRegionCopies = null!;
    private Button btnPrintCopies = null!;
    private ComboBox cmbRegionCopyAuto = null!;
    private Button btnAutoCopies = null!;
    private ComboBox cmbRegionOutgoingReceipts = null!;
    private Button btnOutgoingReceipts = null!;
    private ComboBox cmbRegionCopyOut = null!;
    private Button btnOutgoingCopies = null!;
    private TextBox txtNotificationJournal = null!;
    private TextBox tlgTextJournal = null!;
    private RadioButton rb1 = null!;
    private RadioButton rb2 = null!;
    private RadioButton rb3 = null!;
    private RadioButton rb4 = null!;
    private RadioButton rb5 = null!;
    private ComboBox cmbRegionZU = null!;
    private StackPanel spRequestParams = null!;
    private RadioButton rb2_1 = null!;
    private RadioButton rb2_2 = null!;
    private DataGrid dgOfficialCorrespondence = null!;

    /// <summary>
    /// The name scope is filled while the tabs are built and attached to the window only after all
    /// five exist. Complete is called last, so every Register call has to happen inside the Build
    /// methods above it.
    /// </summary>
    private void InitializeComponent()
    {
        var nameScope = new NameScope();

        Icon = new WindowIcon(AssetLoader.Open(new Uri("avares://TlxKSSARM/Assets/avalonia-logo.ico")));
        Title = "TlxKSSARM";
        Opened += Window_Opened;
        WindowStartupLocation = WindowStartupLocation.CenterScreen;

        var tabControl = new TabControl();
        Content = tabControl;
        tabControl.Items.Add(BuildArchiveTab(nameScope));
        tabControl.Items.Add(BuildJournalsTab(nameScope));
        tabControl.Items.Add(BuildRequestTab(nameScope));
        tabControl.Items.Add(BuildCorrespondenceTab(nameScope));
        tabControl.Items.Add(BuildDirectoriesTab());

        NameScope.SetNameScope(this, nameScope);
        nameScope.Complete();
    }

    /// <summary>
    /// Registers tiArchive itself as well as its contents, so code can reach the tab by name, for
    /// example to select it.
    /// </summary>
    private TabItem BuildArchiveTab(INameScope nameScope)
    {
        tiArchive = Register(nameScope, new TabItem { Header = "Архив" }, "tiArchive");
        // Rows: the filter block sits on top, the archive tree takes all remaining height through
        // the star row, and the notification address and message text follow at their natural
        // heights.
        var grid = new Grid { RowDefinitions = new RowDefinitions("Auto,*,Auto,Auto") };
        tiArchive.Content = grid;

        // Captions go in columns 0 and 2 and inputs in columns 1 and 3. The star column 4 absorbs
        // the leftover width and holds the totals in the last row.
        var filter = new Grid
        {
            RowDefinitions = new RowDefinitions("Auto,Auto,Auto,Auto,Auto"),
            ColumnDefinitions = new ColumnDefinitions("Auto,Auto,Auto,Auto,*")
        };
        Grid.SetRow(filter, 0);
        grid.Children.Add(filter);

        filter.Children.Add(RightCaption("Период с:", 0, 0));
        dt1 = Register(nameScope, Place(DatePicker(300), 0, 1), "dt1");
        filter.Children.Add(dt1);
        filter.Children.Add(RightCaption("по:", 0, 2));
        dt2 = Register(nameScope, Place(DatePicker(300), 0, 3), "dt2");
        filter.Children.Add(dt2);

        filter.Children.Add(RightCaption("Статус:", 1, 0));
        // Bound items must expose a property called name for the combo to show readable text. The
        // same binding is used on every data-filled combo in this class.
        cmbState = Register(nameScope, Place(new ComboBox { Width = 300, DisplayMemberBinding = new Binding("name") }, 1, 1), "cmbState");
        filter.Children.Add(cmbState);
        filter.Children.Add(RightCaption("Тариф:", 1, 2));
        cmbTariff = Register(nameScope, Place(new ComboBox { Width = 300, DisplayMemberBinding = new Binding("name") }, 1, 3), "cmbTariff");
        filter.Children.Add(cmbTariff);

        filter.Children.Add(RightCaption("Место приема:", 2, 0));
        // Unlike the data-bound combos, this one is filled with fixed items, so a default
        // selection can be set right away.
        cmbPlace = Register(nameScope, Place(ItemsComboBox(300, "Все места", "По телефону", "От почты"), 2, 1), "cmbPlace");
        // Index 0 is valid because ItemsComboBox has already added three items. Without this line
        // the combo would start empty, with SelectedIndex -1.
        cmbPlace.SelectedIndex = 0;
        filter.Children.Add(cmbPlace);
        filter.Children.Add(RightCaption("Регион:", 2, 2));
        cmbRegion = Register(nameScope, Place(new ComboBox { Width = 300, DisplayMemberBinding = new Binding("name") }, 2, 3), "cmbRegion");
        filter.Children.Add(cmbRegion);

        filter.Children.Add(RightCaption("Телефон:", 3, 0));
        // In the mask each 0 is a required digit, so the box accepts exactly ten digits laid out
        // as a three-digit group in parentheses followed by groups of 3, 2 and 2.
        txtPhone = Register(nameScope, Place(new MaskedTextBox { Width = 190, Mask = "(000) 000 - 00 - 00" }, 3, 1), "txtPhone");
        filter.Children.Add(txtPhone);
        filter.Children.Add(RightCaption("Кассовый:", 3, 2));
        txtSerialNo = Register(nameScope, Place(new TextBox(), 3, 3), "txtSerialNo");
        filter.Children.Add(txtSerialNo);

        filter.Children.Add(RightCaption("Почта:", 4, 0));
        // Spans columns 1 to 3, so its 550 width can exceed a single input column.
        cmbFGPlaces = Register(nameScope, Place(new ComboBox { Width = 550, DisplayMemberBinding = new Binding("name"), HorizontalAlignment = HorizontalAlignment.Left }, 4, 1), "cmbFGPlaces");
        Grid.SetColumnSpan(cmbFGPlaces, 3);
        filter.Children.Add(cmbFGPlaces);

        // Shares row 4, column 3 with cmbFGPlaces. The combo is left-aligned and the button
        // right-aligned, so each sits at its own end of the cell.
        btnShowArchive = Register(nameScope, Place(new Button { Content = "Показать", HorizontalAlignment = HorizontalAlignment.Right }, 4, 3), "btnShowArchive");
        btnShowArchive.Classes.Add("Green");
        // Subscribing here means the click handler is active as soon as the window exists.
        btnShowArchive.Click += btnShowArchive_Click;
        filter.Children.Add(btnShowArchive);

        // Placed in the star column so the counters stay at the right edge however wide the window
        // gets.
        var totals = Place(new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right }, 4, 4);
        txtTotal = Register(nameScope, new TextBlock { Text = "Всего: 0" }, "txtTotal");
        txtTotal.Classes.Add("Green");
        totals.Children.Add(txtTotal);
        // The leading space separates this text from txtTotal, because the horizontal StackPanel
        // adds no spacing between its children.
        txtSelectedTlx = Register(nameScope, new TextBlock { Text = " Выбрано: 0" }, "txtSelectedTlx");
        txtSelectedTlx.Classes.Add("Blue");
        totals.Children.Add(txtSelectedTlx);
        filter.Children.Add(totals);

        // Row 1 is the star row of the outer grid, so the tree stretches vertically. The column
        // index has no effect because that grid defines no columns.
        tdgArchive = Register(nameScope, Place(new TreeDataGrid { Focusable = true, Background = new ImmutableSolidColorBrush(0xFFF0F8FF) }, 1, 0), "tdgArchive");
        grid.Children.Add(tdgArchive);

        var notification = new StackPanel { Orientation = Orientation.Vertical };
        Grid.SetRow(notification, 2);
        notification.Children.Add(new TextBlock { Text = "Адрес уведомления:" });
        // The negative top margin pulls the box up toward its caption, and zero padding keeps the
        // single line compact.
        txtNotification = Register(nameScope, new TextBox
        {
            Margin = new Thickness(5, -3, 0, 0),
            Padding = new Thickness(0),
            VerticalContentAlignment = VerticalAlignment.Center
        }, "txtNotification");
        txtNotification.Classes.Add("TlgText");
        notification.Children.Add(txtNotification);
        grid.Children.Add(notification);

        // The fixed 250 height keeps the message text from competing with the star row above for
        // space.
        tlgText = Register(nameScope, new TextBox { Height = 250 }, "tlgText");
        tlgText.Classes.Add("TlgText");
        Grid.SetRow(tlgText, 3);
        grid.Children.Add(tlgText);

        return tiArchive;
    }

    /// <summary>
    /// Six sub-tabs carry only filter controls. One journal DataGrid and one pair of detail text
    /// boxes below the nested TabControl serve all of them, whichever sub-tab is selected.
    /// </summary>
    private TabItem BuildJournalsTab(INameScope nameScope)
    {
        var tab = new TabItem { Header = "Журналы" };
        // All four rows are Auto, so the journal grid keeps its MinHeight of 250 and the rows
        // stack at their natural sizes.
        var grid = new Grid { RowDefinitions = new RowDefinitions("Auto,Auto,Auto,Auto") };
        tab.Content = grid;

        var journals = new TabControl();
        Grid.SetRow(journals, 0);
        grid.Children.Add(journals);

        // Notifications and copies
        var copiesTab = JournalTab("Уведомления и копии", out var copiesGrid);
        // JournalTab has already filled row 0 with the date range, so each sub-tab adds its
        // filters from row 1 on.
        copiesGrid.Children.Add(Place(new TextBlock { Text = "Состояние:" }, 1, 0));
        cmbStateCopies = Register(nameScope, Place(new ComboBox { Width = 300, DisplayMemberBinding = new Binding("name") }, 1, 1), "cmbStateCopies");
        copiesGrid.Children.Add(cmbStateCopies);
        // This filter has no caption in column 2; it sits directly after the state combo.
        copiesGrid.Children.Add(Place(ItemsComboBox(300, "Все сообщения", "Требуется копия", "Без копии"), 1, 3));
        // CommandPanel places the panel in row 2 across columns 1 to 3, under the filter inputs.
        var copiesPanel = CommandPanel();
        copiesPanel.Children.Add(new TextBlock { Text = "Печать:" });
        // cmbPrint is the only registered print selector. The print combo boxes on the other
        // journal tabs can be reached only through local references.
        cmbPrint = Register(nameScope, ItemsComboBox(550, PrintItems), "cmbPrint");
        // Left alignment keeps the 550-wide combo from being centred inside the panel's
        // three-column span.
        cmbPrint.HorizontalAlignment = HorizontalAlignment.Left;
        copiesPanel.Children.Add(cmbPrint);
        btnStateCopies = Register(nameScope, new Button { Content = "Показать" }, "btnStateCopies");
        copiesPanel.Children.Add(btnStateCopies);
        copiesGrid.Children.Add(copiesPanel);
        journals.Items.Add(copiesTab);

        // Notifications
        var receiptTab = JournalTab("Уведомления", out var receiptGrid);
        receiptGrid.Children.Add(Place(new TextBlock { Text = "Состояние:" }, 1, 0));
        // Only the region combo and the button of this sub-tab are registered. Both state and
        // place filters here are local controls.
        receiptGrid.Children.Add(Place(ItemsComboBox(300, "Все состояния", "Ождается уведомление", "Ожидается отправка запроса", "Ожидается ответ на запрос"), 1, 1));
        receiptGrid.Children.Add(Place(new TextBlock { Text = "Место приема:" }, 1, 2));
        receiptGrid.Children.Add(Place(ItemsComboBox(300, PlaceItems), 1, 3));
        var receiptPanel = CommandPanel();
        receiptPanel.Children.Add(new TextBlock { Text = "Регион:" });
        // The region combo sits inside the command panel rather than in a grid cell, so it lines
        // up with the buttons of the other sub-tabs.
        cmbRegionReceipt = Register(nameScope, new ComboBox { Width = 550, DisplayMemberBinding = new Binding("name"), HorizontalAlignment = HorizontalAlignment.Left }, "cmbRegionReceipt");
        receiptPanel.Children.Add(cmbRegionReceipt);
        btnReceipt = Register(nameScope, new Button { Content = "Показать" }, "btnReceipt");
        receiptPanel.Children.Add(btnReceipt);
        receiptGrid.Children.Add(receiptPanel);
        journals.Items.Add(receiptTab);

        // Printed copies
        var printTab = JournalTab("Печатаемые копии", out var printGrid);
        printGrid.Children.Add(Place(new TextBlock { Text = "Регион:" }, 1, 0));
        cmbRegionCopies = Register(nameScope, Place(new ComboBox { Width = 300, DisplayMemberBinding = new Binding("name") }, 1, 1), "cmbRegionCopies");
        printGrid.Children.Add(cmbRegionCopies);
        printGrid.Children.Add(Place(new TextBlock { Text = "Место приема:" }, 1, 2));
        printGrid.Children.Add(Place(ItemsComboBox(300, PlaceItems), 1, 3));
        var printPanel = CommandPanel();
        printPanel.Children.Add(new TextBlock { Text = "Печать:" });
        // Local only: unlike cmbPrint, this selector has no field and no name.
        var printCombo = ItemsComboBox(550, PrintItems);
        printCombo.HorizontalAlignment = HorizontalAlignment.Left;
        printPanel.Children.Add(printCombo);
        btnPrintCopies = Register(nameScope, new Button { Content = "Показать" }, "btnPrintCopies");
        printPanel.Children.Add(btnPrintCopies);
        printGrid.Children.Add(printPanel);
        journals.Items.Add(printTab);

        // Automatic copies
        var autoTab = JournalTab("Автоматические копии", out var autoGrid);
        autoGrid.Children.Add(Place(new TextBlock { Text = "Регион:" }, 1, 0));
        cmbRegionCopyAuto = Register(nameScope, Place(new ComboBox { Width = 300, DisplayMemberBinding = new Binding("name") }, 1, 1), "cmbRegionCopyAuto");
        autoGrid.Children.Add(cmbRegionCopyAuto);
        autoGrid.Children.Add(Place(new TextBlock { Text = "Место приема:" }, 1, 2));
        autoGrid.Children.Add(Place(ItemsComboBox(300, PlaceItems), 1, 3));
        var autoPanel = CommandPanel();
        autoPanel.Children.Add(new TextBlock { Text = "Печать:" });
        var autoPrintCombo = ItemsComboBox(550, PrintItems);
        autoPrintCombo.HorizontalAlignment = HorizontalAlignment.Left;
        autoPanel.Children.Add(autoPrintCombo);
        btnAutoCopies = Register(nameScope, new Button { Content = "Показать" }, "btnAutoCopies");
        autoPanel.Children.Add(btnAutoCopies);
        autoGrid.Children.Add(autoPanel);
        journals.Items.Add(autoTab);

        // Outgoing notification receipts
        var outReceiptsTab = JournalTab("Исходящие квитанции уведомлений", out var outReceiptsGrid);
        // Fills row 1 with the two search boxes and puts the region caption in row 2, column 0.
        // The command panel then places the region combo beside it in column 1.
        AddSerialAndPhoneRow(outReceiptsGrid);
        var outReceiptsPanel = CommandPanel();
        cmbRegionOutgoingReceipts = Register(nameScope, new ComboBox { Width = 550, DisplayMemberBinding = new Binding("name"), HorizontalAlignment = HorizontalAlignment.Left }, "cmbRegionOutgoingReceipts");
        outReceiptsPanel.Children.Add(cmbRegionOutgoingReceipts);
        btnOutgoingReceipts = Register(nameScope, new Button { Content = "Показать" }, "btnOutgoingReceipts");
        outReceiptsPanel.Children.Add(btnOutgoingReceipts);
        outReceiptsGrid.Children.Add(outReceiptsPanel);
        journals.Items.Add(outReceiptsTab);

        // Outgoing copies
        var outCopiesTab = JournalTab("Исходящие копии", out var outCopiesGrid);
        AddSerialAndPhoneRow(outCopiesGrid);
        var outCopiesPanel = CommandPanel();
        cmbRegionCopyOut = Register(nameScope, new ComboBox { Width = 550, DisplayMemberBinding = new Binding("name"), HorizontalAlignment = HorizontalAlignment.Left }, "cmbRegionCopyOut");
        outCopiesPanel.Children.Add(cmbRegionCopyOut);
        btnOutgoingCopies = Register(nameScope, new Button { Content = "Показать" }, "btnOutgoingCopies");
        outCopiesPanel.Children.Add(btnOutgoingCopies);
        outCopiesGrid.Children.Add(outCopiesPanel);
        journals.Items.Add(outCopiesTab);

        // Built once and placed below the nested tabs, so it is not recreated when the user
        // switches sub-tabs.
        var journalGrid = new DataGrid { MinHeight = 250 };
        Grid.SetRow(journalGrid, 1);
        // Fifteen header-only text columns, created in the order given here.
        AddColumns(journalGrid, "Кассовый #", "Телефон", "Тариф", "Канал", "Сектор", "Номер", "Куда", "Создано",
            "По тарифу", "НДС", "Всего с НДС", "Печать копии", "Состояние", "Оператор", "Не отправлять уведомление");
        grid.Children.Add(journalGrid);

        var notification = new StackPanel { Orientation = Orientation.Vertical };
        Grid.SetRow(notification, 2);
        notification.Children.Add(new TextBlock { Text = "Адрес уведомления:" });
        // Read-only here, unlike txtNotification on the archive tab, and top-aligned rather than
        // centred.
        txtNotificationJournal = Register(nameScope, new TextBox
        {
            Margin = new Thickness(5, -3, 0, 0),
            Padding = new Thickness(0),
            VerticalContentAlignment = VerticalAlignment.Top,
            IsReadOnly = true
        }, "txtNotificationJournal");
        txtNotificationJournal.Classes.Add("TlgText");
        notification.Children.Add(txtNotificationJournal);
        grid.Children.Add(notification);

        tlgTextJournal = Register(nameScope, new TextBox
        {
            Height = 250,
            VerticalContentAlignment = VerticalAlignment.Top,
            IsReadOnly = true
        }, "tlgTextJournal");
        tlgTextJournal.Classes.Add("TlgText");
        Grid.SetRow(tlgTextJournal, 3);
        grid.Children.Add(tlgTextJournal);

        return tab;
    }

    /// <summary>
    /// Five radio buttons choose the request mode. The filter row and the hidden parameter row feed
    /// one request DataGrid that fills the star row.
    /// </summary>
    private TabItem BuildRequestTab(INameScope nameScope)
    {
        var tab = new TabItem { Header = "Запрос-уведомление" };
        var grid = new Grid { RowDefinitions = new RowDefinitions("Auto,Auto,Auto,*,Auto") };
        tab.Content = grid;

        var modes = new StackPanel { Orientation = Orientation.Horizontal };
        Grid.SetRow(modes, 0);
        modes.Children.Add(new TextBlock { Text = "Справочник:" });
        // IsChecked is set in the initializer, before the handler is attached below, so the
        // initial check of rb1 raises no IsCheckedChanged call into rbGr1_IsCheckedChanged.
        rb1 = Register(nameScope, new RadioButton { Content = "Ожидается уведоиление", GroupName = "gr1", IsChecked = true }, "rb1");
        rb2 = Register(nameScope, new RadioButton { Content = "Запрос не отправлен", GroupName = "gr1" }, "rb2");
        rb3 = Register(nameScope, new RadioButton { Content = "Получен ответ", GroupName = "gr1" }, "rb3");
        rb4 = Register(nameScope, new RadioButton { Content = "Уведомление просрочено", GroupName = "gr1" }, "rb4");
        rb5 = Register(nameScope, new RadioButton { Content = "Поиск уведомлений", GroupName = "gr1" }, "rb5");
        // The array lets all five buttons share one handler and keeps their on-screen order as
        // listed.
        foreach (var radioButton in new[] { rb1, rb2, rb3, rb4, rb5 })
        {
            // All five buttons use the shared group name, so checking one clears the rest, and the
            // single handler is raised for each state change.
            radioButton.IsCheckedChanged += rbGr1_IsCheckedChanged;
            modes.Children.Add(radioButton);
        }
        grid.Children.Add(modes);

        var filter = new StackPanel { Orientation = Orientation.Horizontal };
        Grid.SetRow(filter, 1);
        filter.Children.Add(new TextBlock { Text = "Место приема:" });
        filter.Children.Add(ItemsComboBox(300, PlaceItems));
        filter.Children.Add(new TextBlock { Text = "Регион:", Margin = new Thickness(10, 5, 5, 5) });
        cmbRegionZU = Register(nameScope, new ComboBox { Width = 300, DisplayMemberBinding = new Binding("name") }, "cmbRegionZU");
        filter.Children.Add(cmbRegionZU);
        var showButton = new Button { Content = "Показать", Margin = new Thickness(10, 5, 5, 5) };
        showButton.Classes.Add("Green");
        filter.Children.Add(showButton);
        grid.Children.Add(filter);

        // Starts hidden, and because its row is Auto the row takes no height until something sets
        // IsVisible to true.
        spRequestParams = Register(nameScope, new StackPanel { IsVisible = false, Orientation = Orientation.Horizontal }, "spRequestParams");
        Grid.SetRow(spRequestParams, 2);
        spRequestParams.Children.Add(new TextBlock { Text = "Период с:" });
        // These pickers and the status combo are not registered, so only code holding
        // spRequestParams can reach them, through its Children.
        spRequestParams.Children.Add(DatePicker(300));
        spRequestParams.Children.Add(new TextBlock { Text = "по:" });
        spRequestParams.Children.Add(DatePicker(300));
        spRequestParams.Children.Add(new TextBlock { Text = "Статус:" });
        spRequestParams.Children.Add(new ComboBox { Width = 300 });
        grid.Children.Add(spRequestParams);

        // The larger bottom margin separates the grid from the message text in the last row.
        var requests = new DataGrid { Margin = new Thickness(5, 5, 5, 15) };
        Grid.SetRow(requests, 3);
        AddColumns(requests, "Кассовый #", "Канал", "Сектор", "Номер", "Порядковй номер", "Индекс", "Телефон оплаты",
            "Служебная кодограмма", "Отправлена копия", "Отправлено", "Кодовое слово", "Оператор");
        grid.Children.Add(requests);

        var text = new TextBox { Height = 250 };
        text.Classes.Add("TlgText");
        Grid.SetRow(text, 4);
        grid.Children.Add(text);

        return tab;
    }

    /// <summary>
    /// Two radio buttons pick the direction, and below them come the period, channel and display
    /// options. A registered DataGrid takes the remaining height above a message text box.
    /// </summary>
    private TabItem BuildCorrespondenceTab(INameScope nameScope)
    {
        var tab = new TabItem { Header = "Служебная переписка" };
        // The 2* row is the only star row, so it takes all remaining height exactly as a single *
        // would.
        var grid = new Grid { RowDefinitions = new RowDefinitions("Auto,Auto,Auto,Auto,2*,Auto") };
        tab.Content = grid;

        var direction = new StackPanel { Orientation = Orientation.Horizontal };
        Grid.SetRow(direction, 0);
        // Neither button in this group is checked initially, so no direction is selected until the
        // user chooses one.
        rb2_1 = Register(nameScope, new RadioButton { Content = "Входящие телеграммы", GroupName = "gr2" }, "rb2_1");
        // Both buttons share one handler, which runs for the button being cleared as well as the
        // one being checked.
        rb2_1.IsCheckedChanged += rbGr2_IsCheckedChanged;
        direction.Children.Add(rb2_1);
        rb2_2 = Register(nameScope, new RadioButton { Content = "Исходящие телеграммы", GroupName = "gr2" }, "rb2_2");
        rb2_2.IsCheckedChanged += rbGr2_IsCheckedChanged;
        direction.Children.Add(rb2_2);
        grid.Children.Add(direction);

        var period = new StackPanel { Orientation = Orientation.Horizontal };
        Grid.SetRow(period, 1);
        period.Children.Add(new TextBlock { Text = "Период с:", HorizontalAlignment = HorizontalAlignment.Right });
        period.Children.Add(DatePicker(200));
        period.Children.Add(new TextBlock { Text = "по:", HorizontalAlignment = HorizontalAlignment.Right });
        period.Children.Add(DatePicker(200));
        var showButton = new Button { Content = "Показать", Margin = new Thickness(10, 5, 5, 5) };
        showButton.Classes.Add("Green");
        period.Children.Add(showButton);
        grid.Children.Add(period);

        var channel = new StackPanel { Orientation = Orientation.Horizontal };
        Grid.SetRow(channel, 2);
        channel.Children.Add(new TextBlock { Text = "Канал:" });
        channel.Children.Add(new ComboBox { Width = 450 });
        channel.Children.Add(new Button { Content = "Телеграмма", Margin = new Thickness(10, 5, 5, 5) });
        grid.Children.Add(channel);

        var options = new StackPanel { Orientation = Orientation.Horizontal };
        Grid.SetRow(options, 3);
        options.Children.Add(new CheckBox { Content = "Показывать служебные телеграммы", Margin = new Thickness(30, 5, 0, 5) });
        options.Children.Add(new CheckBox { Content = "Показывать обработанные телеграммы", Margin = new Thickness(10, 5, 0, 5) });
        grid.Children.Add(options);

        // Registered, so code elsewhere in the class can find it by name as well as through the
        // field.
        dgOfficialCorrespondence = Register(nameScope, new DataGrid(), "dgOfficialCorrespondence");
        Grid.SetRow(dgOfficialCorrespondence, 4);
        AddColumns(dgOfficialCorrespondence, "temp");
        grid.Children.Add(dgOfficialCorrespondence);

        var text = new TextBox { MinHeight = 200 };
        Grid.SetRow(text, 5);
        text.Classes.Add("TlgText");
        grid.Children.Add(text);

        return tab;
    }

    /// <summary>
    /// Static because it touches no fields and registers nothing, so none of its controls can be
    /// found by name.
    /// </summary>
    private static TabItem BuildDirectoriesTab()
    {
        var tab = new TabItem { Header = "Справочники" };
        var grid = new Grid { RowDefinitions = new RowDefinitions("Auto,*,Auto") };
        tab.Content = grid;

        var selector = new StackPanel { Orientation = Orientation.Horizontal };
        Grid.SetRow(selector, 0);
        selector.Children.Add(new TextBlock { Text = "Справочник:" });
        // A single fixed entry and no selection index set, so the combo starts empty until the
        // user picks the entry.
        selector.Children.Add(ItemsComboBox(500, "Кодовые слова"));
        grid.Children.Add(selector);

        var directory = new DataGrid();
        Grid.SetRow(directory, 1);
        AddColumns(directory, "Кодовое слово", "Описание", "Изменено", "Оператор");
        grid.Children.Add(directory);

        var buttons = new StackPanel { Orientation = Orientation.Horizontal };
        Grid.SetRow(buttons, 3);
        buttons.Children.Add(new Button { Content = "Добавить" });
        var editButton = new Button { Content = "Изменить" };
        editButton.Classes.Add("Green");
        buttons.Children.Add(editButton);
        var deleteButton = new Button { Content = "Удалить" };
        deleteButton.Classes.Add("Orange");
        buttons.Children.Add(deleteButton);
        buttons.Children.Add(new Button { Content = "Обновить" });
        grid.Children.Add(buttons);

        return tab;
    }

    /// <summary>
    /// Returns the tab and hands back its grid through the out parameter so the caller can add rows
    /// 1 and 2. Five Auto columns hold alternating captions and inputs, and row 0 is already filled
    /// with the date range.
    /// </summary>
    private static TabItem JournalTab(string header, out Grid grid)
    {
        grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("Auto,Auto,Auto,Auto,Auto"),
            RowDefinitions = new RowDefinitions("Auto,Auto,Auto")
        };
        grid.Children.Add(RightCaption("Период с:", 0, 0));
        grid.Children.Add(Place(DatePicker(300), 0, 1));
        grid.Children.Add(RightCaption("по:", 0, 2));
        grid.Children.Add(Place(DatePicker(300), 0, 3));
        return new TabItem { Header = header, Content = grid };
    }

    /// <summary>
    /// Fills row 1 with the serial and phone inputs and puts only the region caption in row 2,
    /// column 0. The caller supplies the region combo through CommandPanel.
    /// </summary>
    private static void AddSerialAndPhoneRow(Grid grid)
    {
        grid.Children.Add(Place(new TextBlock { Text = "Кассовый:" }, 1, 0));
        grid.Children.Add(Place(new TextBox { Width = 300 }, 1, 1));
        grid.Children.Add(Place(new TextBlock { Text = "Телефон:" }, 1, 2));
        grid.Children.Add(Place(new TextBox { Width = 300 }, 1, 3));
        grid.Children.Add(Place(new TextBlock { Text = "Регион:" }, 2, 0));
    }

    /// <summary>
    /// Column 1, row 2 with a span of 3 matches the JournalTab grid: it starts under the first
    /// input column and ends at column 3. It has no effect unless the panel is added to a Grid.
    /// </summary>
    private static StackPanel CommandPanel()
    {
        var panel = new StackPanel { Orientation = Orientation.Horizontal };
        Grid.SetColumn(panel, 1);
        Grid.SetRow(panel, 2);
        Grid.SetColumnSpan(panel, 3);
        return panel;
    }

    /// <summary>
    /// Adds one text column per header in the given order. An empty list adds no columns.
    /// </summary>
    private static void AddColumns(DataGrid dataGrid, params string[] headers)
    {
        foreach (var header in headers)
            dataGrid.Columns.Add(new DataGridTextColumn { Header = header });
    }

    /// <summary>
    /// A new ComboBoxItem is created for each string, so the same string array can be passed to
    /// many combos. No item is selected, so SelectedIndex stays -1 unless the caller sets it.
    /// </summary>
    private static ComboBox ItemsComboBox(double width, params string[] items)
    {
        var comboBox = new ComboBox { Width = width };
        foreach (var item in items)
            comboBox.Items.Add(new ComboBoxItem { Content = item });
        return comboBox;
    }

    /// <summary>
    /// The 5-pixel left margin separates the picker from the caption in the cell to its left.
    /// </summary>
    private static CalendarDatePicker DatePicker(double width) =>
        new CalendarDatePicker { Width = width, Margin = new Thickness(5, 0, 0, 0) };

    /// <summary>
    /// Right alignment pushes the caption against the input in the next column.
    /// </summary>
    private static TextBlock RightCaption(string text, int row, int column) =>
        Place(new TextBlock { Text = text, HorizontalAlignment = HorizontalAlignment.Right }, row, column);

    /// <summary>
    /// Sets only the Grid attached properties and returns the same control, so calls can be nested
    /// inside Register or Children.Add. The values matter only when the parent is a Grid; a
    /// StackPanel ignores them.
    /// </summary>
    private static T Place<T>(T control, int row, int column) where T : Control
    {
        Grid.SetRow(control, row);
        Grid.SetColumn(control, column);
        return control;
    }

    /// <summary>
    /// Sets Name and adds the element to the scope under the same string, so lookups by name and
    /// the Name property agree. Each name must be unique within the scope, and the call has to come
    /// before the scope is completed. Returning T lets the result go straight into a typed field.
    /// </summary>
    private static T Register<T>(INameScope nameScope, T element, string name) where T : StyledElement
    {
        element.Name = name;
        nameScope.Register(name, element);
        return element;
    }
}
