/*
 * Drives the administration reference screens headlessly against the server, each test hosting one
 * screen through Host, which signs in as oper1 and shows it. Records are added and edited through
 * the screen's dialog, found again in its grid by a unique name, and checked field by field.
 * Dialogs are closed by Answer pressing a caption, so each Press comes before its Dialog lookup
 * and the Answer comes after the typing. Resize checks that a choice made in a combo survives a
 * relayout of the hosted window.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using GarbeTec.DAO;
using GarbeTec.Models;
using GarbeTec.Views;
using static GarbeTec.Tests.TestEnv;

namespace GarbeTec.Tests;

/// <summary>Countries, provinces, towns, post offices and tariffs are saved through their screens; services are found by kinds.</summary>
public class AdminReferenceTests
{
    /// <summary>Signs in and shows the screen in a window, as MainWindow hosts it.</summary>
    internal static Window Host(UserControl uc)
    {
        // Every call signs in again, so a test does not depend on a session left by an earlier
        // one.
        HTTPUtils.DoLogin("oper1", "oper1pass");
        var w = new Window { Content = uc, Width = 1200, Height = 700 };
        // Reflection sets parentW only where the screen declares such a public property; for other
        // screens GetProperty gives null and the null-conditional skips the call.
        uc.GetType().GetProperty("parentW")?.SetValue(uc, w);
        w.Show();
        // Pumping runs the layout and any work the screen posts on showing, before the test reads
        // its grids.
        Pump();
        return w;
    }

    /// <summary>
    /// Reads a grid's rows as typed items; an unknown grid name gives null from FindControl, and
    /// the dereference then throws and fails the test.
    /// </summary>
    internal static List<T> Rows<T>(UserControl uc, string grid) => uc.FindControl<DataGrid>(grid)!.ItemsSource.Cast<T>().ToList();
    internal static void Press(UserControl uc, string button) => Click(uc.FindControl<Button>(button)!);
    /// <summary>
    /// Appends six hex digits of a new GUID, e.g. "Страна" becomes "Страна 3f9a1c", so rows left by
    /// earlier runs are unlikely to match.
    /// </summary>
    internal static string Unique(string s) => s + " " + Guid.NewGuid().ToString("N")[..6];
    /// <summary>Resizes the host window as the user does.</summary>
    internal static void Resize(Window w) { w.Width += 100; Pump(); }

    [AvaloniaFact]
    public void Countries_AddRenameDeleteShowAllRestore()
    {
        var uc = new ucCountries();
        var win = Host(uc);
        var grid = uc.FindControl<DataGrid>("dgCountries")!;
        string name = Unique("Страна"), renamed = name + "-2";
        Press(uc, "btnAdd");
        Type(Dialog<InputWindow>(win), "txtInput", name);
        Answer("OK");
        // Edit acts on the grid's selected row, so the new row is selected by its unique name
        // before btnEdit is pressed.
        grid.SelectedItem = Rows<jsonCountry>(uc, "dgCountries").Single(c => c.name == name);
        Press(uc, "btnEdit");
        Type(Dialog<InputWindow>(win), "txtInput", renamed);
        Answer("OK");
        var row = Rows<jsonCountry>(uc, "dgCountries").Single(c => c.name == renamed);
        // The renamed row is expected to carry operatorId 1.
        Assert.Equal(1, row.operatorId);

        grid.SelectedItem = row;
        Press(uc, "btnDelete");
        // "Yes" confirms the delete prompt; the row is then expected to be gone from the grid's
        // default list.
        Answer("Yes");
        Assert.DoesNotContain(Rows<jsonCountry>(uc, "dgCountries"), c => c.name == renamed);
        // btnShowAll lists deleted countries as well, and that is the only way the deleted row can
        // be selected for btnRestore.
        Press(uc, "btnShowAll");
        grid.SelectedItem = Rows<jsonCountry>(uc, "dgCountries").Single(c => c.name == renamed);
        Press(uc, "btnRestore");
        Assert.Contains(Rows<jsonCountry>(uc, "dgCountries"), c => c.name == renamed);
        win.Close();
    }

    [AvaloniaFact]
    public void Provinces_AddEditDeleteInChosenCountry()
    {
        var uc = new ucProvince();
        var win = Host(uc);
        var cmb = uc.FindControl<ComboBox>("cmbCountry")!;
        // Kazakhstan is chosen by name; the resize then checks that this choice and the provinces
        // it loaded are kept.
        cmb.SelectedItem = cmb.ItemsSource.Cast<jsonCountry>().First(c => c.name == "Казахстан");
        Resize(win);
        Assert.Equal("Казахстан", (cmb.SelectedItem as jsonCountry)?.name);
        Assert.NotEmpty(Rows<jsonProvince>(uc, "dgProvince"));
        string name = Unique("Область");
        Press(uc, "btnAdd");
        var d = Dialog<winProvinceEdit>(win);
        Type(d, "txtName", name);
        Type(d, "txtNamePrint", name + "ой");
        // The time difference is typed as text; the stored row holds it as the number asserted
        // below.
        Type(d, "txtTimeDiff", "5");
        Answer("OK");
        uc.FindControl<DataGrid>("dgProvince")!.SelectedItem = Rows<jsonProvince>(uc, "dgProvince").Single(p => p.name == name);
        Press(uc, "btnEdit");
        d = Dialog<winProvinceEdit>(win);
        // The edit dialog reopens with the saved value "5", so it read the stored record.
        Assert.Equal("5", d.timeDiff);
        Type(d, "txtTimeDiff", "6");
        Answer("OK");
        var row = Rows<jsonProvince>(uc, "dgProvince").Single(p => p.name == name);
        // Both the print name, which is the name plus "ой", and the changed time difference 6 must
        // be saved.
        Assert.Equal((name + "ой", 6), (row.namePrint, row.timeDiff));

        uc.FindControl<DataGrid>("dgProvince")!.SelectedItem = row;
        Press(uc, "btnDelete");
        Answer("Yes");
        Assert.DoesNotContain(Rows<jsonProvince>(uc, "dgProvince"), p => p.name == name);
        win.Close();
    }

    [AvaloniaFact]
    public void Towns_AddAndEditInChosenProvince()
    {
        var uc = new ucCities();
        var win = Host(uc);
        var country = uc.FindControl<ComboBox>("cmbCountry")!;
        // The country is set first, and the province is then picked by name from the province
        // combo's items.
        country.SelectedItem = country.ItemsSource.Cast<jsonCountry>().First(c => c.name == "Россия");
        var province = uc.FindControl<ComboBox>("cmbProvince")!;
        province.SelectedItem = province.ItemsSource.Cast<jsonProvince>().First(p => p.name == "Новосибирская область");
        Resize(win);
        Assert.Equal("Новосибирская область", (province.SelectedItem as jsonProvince)?.name);
        Assert.NotEmpty(Rows<jsonTown>(uc, "dgCities"));
        string name = Unique("Посёлок");
        Press(uc, "btnAdd");
        var d = Dialog<winTownEdit>(win);
        Type(d, "txtName", name);
        Type(d, "txtDistrict", "Искитимский р-н");
        // Attribute index 0 and the checked tg box are expected back as attr "о" and tg 1.
        d.FindControl<ComboBox>("cmbAttr")!.SelectedIndex = 0;
        d.FindControl<CheckBox>("chkTg")!.IsChecked = true;
        Type(d, "txtTrunkIndex", "633200");
        Answer("OK");
        uc.FindControl<DataGrid>("dgCities")!.SelectedItem = Rows<jsonTown>(uc, "dgCities").Single(t => t.name == name);
        Press(uc, "btnEdit");
        d = Dialog<winTownEdit>(win);
        Type(d, "txtNote", "паром");
        Answer("OK");
        var row = Rows<jsonTown>(uc, "dgCities").Single(t => t.name == name);
        // The note added on edit must be saved without losing the district, attr, tg and trunk
        // index set on add.
        Assert.Equal(("Искитимский р-н", "о", 1, "633200", "паром"), (row.district, row.attr, row.tg, row.trunkIndex, row.note));
        win.Close();
    }

    [AvaloniaFact]
    public void PostOffices_AddAndEditKeepRegionAndReceivePlace()
    {
        var uc = new ucPostOffices();
        var win = Host(uc);
        // With nothing selected, Edit starts disabled.
        Assert.False(uc.FindControl<Button>("btnEdit")!.IsEnabled);
        string name = Unique("ОПС");
        Press(uc, "btnAdd");
        var d = Dialog<winPostOfficeEdit>(win);
        Type(d, "txtPlaceName", name);
        Type(d, "txtPlaceIndex", "190001");
        // Place type index 1 and region index 2 are expected back as receiveId 2 and regionId 3.
        d.FindControl<ComboBox>("cmbPlaceType")!.SelectedIndex = 1;
        d.FindControl<ComboBox>("cmbRegions")!.SelectedIndex = 2;
        Answer("OK");
        uc.FindControl<DataGrid>("dgPostOffices")!.SelectedItem = Rows<jsonFGPlace>(uc, "dgPostOffices").Single(p => p.name == name);
        Press(uc, "btnEdit");
        d = Dialog<winPostOfficeEdit>(win);
        // Region id 3 is preselected on edit, so reopening keeps the region chosen on add.
        Assert.Equal(3, (d.FindControl<ComboBox>("cmbRegions")!.SelectedItem as jsonRegion)!.id);
        Type(d, "txtPlaceLocation", "САНКТ-ПЕТЕРБУРГ");
        Answer("OK");
        var row = Rows<jsonFGPlace>(uc, "dgPostOffices").Single(p => p.name == name);
        // telexTown and telexIndex hold the location and index typed into the dialog.
        Assert.Equal(("САНКТ-ПЕТЕРБУРГ", "190001", 2, 3), (row.telexTown, row.telexIndex, row.receiveId, row.regionId));
        win.Close();
    }

    [AvaloniaFact]
    public void Tariffs_AddAndEditKeepUnitAndDefaultService()
    {
        var uc = new ucTariffs();
        var win = Host(uc);
        string name = Unique("Тариф");
        Press(uc, "btnAdd");
        var d = Dialog<winTariffEdit>(win);
        Type(d, "txtName", name);
        // Units are set through the dialog's property, not through a control.
        d.units = "Символ";
        d.FindControl<ComboBox>("cmbService")!.SelectedItem = d.FindControl<ComboBox>("cmbService")!.ItemsSource.Cast<jsonTlxService>().First(s => s.name == "Срочная");
        Answer("OK");
        uc.FindControl<DataGrid>("dgTariffs")!.SelectedItem = Rows<jsonTarif>(uc, "dgTariffs").Single(t => t.name == name);
        Press(uc, "btnEdit");
        d = Dialog<winTariffEdit>(win);
        Assert.Equal("Срочная", (d.FindControl<ComboBox>("cmbService")!.SelectedItem as jsonTlxService)!.name);
        Assert.Equal("Символ", d.units);
        Type(d, "txtName", name + "!");
        Answer("OK");
        var row = Rows<jsonTarif>(uc, "dgTariffs").Single(t => t.name == name + "!");
        // The row reports its unit and default service by name, and today's date as opened.
        Assert.Equal(("Символ", "Срочная", DateTime.Today), (row.unit.name, row.defService.name, row.opened));
        win.Close();
    }

    [AvaloniaFact]
    public void Services_OptionNarrowsTheCategorysServices_DeselectingListsThemAgain()
    {
        var uc = new ucServices();
        string plain = Unique("Тариф без категорий");
        // Sign-in happens here because the tariff and its service are posted before Host runs.
        HTTPUtils.DoLogin("oper1", "oper1pass");
        // The tariff has one service needing kind 3 and is created before the screen is shown, so
        // the tariff combo includes it.
        var t = HTTPUtils.PostRequest<jsonTarif>("tariffs", new { name = plain, unitId = 1, msgtypeId = 1 });
        HTTPUtils.PostRequest("bill/services", new { tariffId = t.id, name = "уведомление", kinds = new[] { 3 } });
        var win = Host(uc);
        var tariff = uc.FindControl<ComboBox>("cmbTarif")!;
        var services = uc.FindControl<ListBox>("lbServices")!;
        // Reads the service names the list shows at the moment of each call.
        IEnumerable<string> Names() => services.ItemsSource!.Cast<TlxService>().Select(s => s.name);
        // A tariff with no required categories lists all its services.
        tariff.SelectedItem = tariff.ItemsSource.Cast<jsonTarif>().First(t => t.name == plain);
        Assert.Equal(new[] { "уведомление" }, Names());
        tariff.SelectedItem = tariff.ItemsSource.Cast<jsonTarif>().First(t => t.name == "Телеграмма по России");
        // Category index 1 narrows the services to the three asserted below.
        uc.FindControl<ComboBox>("cmbTlxCategory")!.SelectedIndex = 1;
        Resize(win);
        Assert.Equal("Телеграмма по России", (tariff.SelectedItem as jsonTarif)?.name);
        Assert.Equal(new[] { "Срочная", "Срочная, уведомление", "Срочная, копия" }, Names());
        var kinds = uc.FindControl<ListBox>("lbKindAvailable")!;
        // Choosing the option "уведомление" leaves only the service that includes it; clearing the
        // selection lists all three again.
        kinds.SelectedItems!.Add(kinds.ItemsSource!.Cast<jsonSvcKind>().First(k => k.name == "уведомление"));
        Assert.Equal(new[] { "Срочная, уведомление" }, Names());
        kinds.SelectedItems.Clear();
        Assert.Equal(new[] { "Срочная", "Срочная, уведомление", "Срочная, копия" }, Names());
        win.Close();
    }

    [AvaloniaFact]
    public void KindsCost_TariffListsItsOptionalKinds_ResizeKeepsThem()
    {
        var uc = new ucKindsCost();
        var win = Host(uc);
        var tariff = uc.FindControl<ComboBox>("cmbKindsTariff")!;
        // "Телеграмма в СНГ" is expected to offer only the kind "уведомление", still after a
        // resize.
        tariff.SelectedItem = tariff.ItemsSource.Cast<jsonTarif>().First(t => t.name == "Телеграмма в СНГ");
        Resize(win);
        Assert.Equal("Телеграмма в СНГ", (tariff.SelectedItem as jsonTarif)?.name);
        Assert.Equal(new[] { "уведомление" }, uc.FindControl<ComboBox>("cmbKinds")!.ItemsSource.Cast<jsonSvcKind>().Select(k => k.name));
        win.Close();
    }
}
