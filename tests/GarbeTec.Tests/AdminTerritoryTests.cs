/*
 * Saves territories, territory composition, post offices for copies and pay phones through their
 * screens, reusing Host, Press, Rows and Unique from AdminReferenceTests so each screen is hosted
 * signed in as oper1. Each test adds a record with a unique key, selects it by that key and edits
 * it. It then checks that the grid row holds both the fields set on add and those set on edit.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using GarbeTec.DAO;
using GarbeTec.Models;
using GarbeTec.Views;
using static GarbeTec.Tests.AdminReferenceTests;
using static GarbeTec.Tests.TestEnv;

namespace GarbeTec.Tests;

/// <summary>Territories, their composition, post offices for copies and pay phones are saved through their screens.</summary>
public class AdminTerritoryTests
{
    [AvaloniaFact]
    public void Territories_AddAndEditWithTariff()
    {
        var uc = new ucTerritory();
        var win = Host(uc);
        string name = Unique("Территория");
        Press(uc, "btnAdd");
        var d = Dialog<winTerritoryEdit>(win);
        Type(d, "txtName", name);
        // Tariffs are chosen through the dialog's SelectedTariff and TariffList, not through a
        // combo.
        d.SelectedTariff = d.TariffList.First(t => t.id == 2);
        Answer("OK");
        uc.FindControl<DataGrid>("dgTerritories")!.SelectedItem = Rows<jsonTerritory>(uc, "dgTerritories").Single(t => t.name == name);
        Press(uc, "btnEdit");
        d = Dialog<winTerritoryEdit>(win);
        // Reopening shows the saved name and tariff id 2.
        Assert.Equal((name, 2), (d.territoryName, d.SelectedTariff.id));
        d.SelectedTariff = d.TariffList.First(t => t.id == 1);
        Answer("OK");
        // The grid shows the tariff by name; id 1 is expected as "Телеграмма по России".
        Assert.Equal("Телеграмма по России", Rows<jsonTerritory>(uc, "dgTerritories").Single(t => t.name == name).tariffName);
        win.Close();
    }

    [AvaloniaFact]
    public void TerritoryStruct_AddsCountryAndExcludesTown()
    {
        var uc = new ucTerritoryStruct();
        var win = Host(uc);
        // The territory is posted directly, after Host has signed in, and LoadData reloads the
        // screen so the combo includes it.
        var t = HTTPUtils.PostRequest<jsonTerritory>("ref/territories", new { name = Unique("Состав"), tariffId = 1 });
        uc.LoadData();
        var cmb = uc.FindControl<ComboBox>("cmbTerritory")!;
        cmb.SelectedItem = cmb.ItemsSource.Cast<jsonTerritory>().Single(x => x.id == t.id);

        Press(uc, "btnAdd");
        var d = Dialog<winTerritoryStructEdit>(win);
        var names = d.FindControl<DataGrid>("dgNames")!;
        names.SelectedItem = names.ItemsSource.Cast<jsonCountry>().First(c => c.name == "Россия");
        // "Добавить" adds the selected country to the territory as an included item.
        Answer("Добавить");
        Press(uc, "btnEdit");
        d = Dialog<winTerritoryStructEdit>(win);
        names = d.FindControl<DataGrid>("dgNames")!;
        // After level index 2 and the country and province choices, dgNames lists towns, which is
        // why the picked item is cast as jsonTown.
        d.FindControl<ComboBox>("cmbLevel")!.SelectedIndex = 2;
        var country = d.FindControl<ComboBox>("cmbCountry")!;
        country.SelectedItem = country.ItemsSource.Cast<jsonCountry>().First(c => c.name == "Россия");
        var province = d.FindControl<ComboBox>("cmbProvince")!;
        province.SelectedItem = province.ItemsSource.Cast<jsonProvince>().First(p => p.name == "Московская область");
        names.SelectedItem = names.ItemsSource.Cast<jsonTown>().First(x => x.name == "Химки");
        // "Исключить" adds the town as an excluded item.
        Answer("Исключить");

        var rows = Rows<jsonTerritoryItem>(uc, "dgStructure").Select(i => (i.countryName, i.provinceName, i.townName, i.excluded));
        // The composition is expected as the country row first, then the excluded town with its
        // country and province.
        Assert.Equal([("Россия", null, null, false), ("Россия", "Московская область", "Химки", true)], rows);
        win.Close();
    }

    [AvaloniaFact]
    public void PostOfficesForCopies_LoadAddAndEdit()
    {
        var uc = new ucPOforCopy();
        var win = Host(uc);
        Assert.NotEmpty(Rows<jsonPOforCopy>(uc, "dgPostOffices"));
        string name = Unique("ОПС копий");
        Press(uc, "btnAdd");
        var d = Dialog<winPOforCopyEdit>(win);
        Type(d, "txtName", name);
        // Region index 1 is expected back as "Московская область".
        d.FindControl<ComboBox>("cmbRegion")!.SelectedIndex = 1;
        Type(d, "txtStartLabel", "КОПИЯ");
        Type(d, "txtTrunkIndex", "142100");
        Answer("OK");
        uc.FindControl<DataGrid>("dgPostOffices")!.SelectedItem = Rows<jsonPOforCopy>(uc, "dgPostOffices").Single(p => p.name == name);
        Press(uc, "btnEdit");
        d = Dialog<winPOforCopyEdit>(win);
        Type(d, "txtLocalIndex", "142101");
        Answer("OK");
        var row = Rows<jsonPOforCopy>(uc, "dgPostOffices").Single(p => p.name == name);
        // The local index set on edit must be saved alongside the label and trunk index set on
        // add.
        Assert.Equal(("Московская область", "КОПИЯ", "142100", "142101"), (row.regionName, row.startLabel, row.trunkIndex, row.localIndex));
        win.Close();
    }

    [AvaloniaFact]
    public void PayPhones_LoadAddAndEdit()
    {
        var uc = new ucPayPhones();
        var win = Host(uc);
        Assert.NotEmpty(Rows<jsonPayPhone>(uc, "dgPayPhones"));
        // A random ten-digit number starting with "49", e.g. 4912345678, keeps rows from earlier
        // runs from matching.
        string aon = "49" + Random.Shared.Next(10000000, 99999999);
        Press(uc, "btnAdd");
        var d = Dialog<winPayPhonesEdit>(win);
        Type(d, "txtAonPhone", aon);
        Type(d, "txtPayPhone", "4959561111");
        Answer("OK");
        uc.FindControl<DataGrid>("dgPayPhones")!.SelectedItem = Rows<jsonPayPhone>(uc, "dgPayPhones").Single(p => p.aonPhone == aon);
        Press(uc, "btnEdit");
        d = Dialog<winPayPhonesEdit>(win);
        Type(d, "txtNote", "таксофон в холле");
        Answer("OK");
        var row = Rows<jsonPayPhone>(uc, "dgPayPhones").Single(p => p.aonPhone == aon);
        Assert.Equal(("4959561111", "таксофон в холле"), (row.payPhone, row.note));
        win.Close();
    }
}
