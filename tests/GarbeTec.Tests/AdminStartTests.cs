/*
 * Signs in to the administration main window through the AuthWindow it shows. The right password
 * reveals the tabs and loads the countries grid; a wrong one leaves the dialog open with an error
 * that reports 401.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using GarbeTec.Models;
using GarbeTec.Views;
using TeltaLin.Views;
using static GarbeTec.Tests.TestEnv;

namespace GarbeTec.Tests;

public class AdminStartTests
{
    [AvaloniaFact]
    public void SignIn_ShowsScreensAndLoadsCountries()
    {
        var main = new MainWindow();
        main.Show();
        var tabs = main.FindControl<TabControl>("tabMain")!;
        var auth = Dialog<AuthWindow>(main);
        // The tabs stay hidden until sign-in succeeds.
        Assert.False(tabs.IsVisible);

        Type(auth, "txtLogin", "oper1");
        Type(auth, "txtPassword", "oper1pass");
        Click(auth.FindControl<Button>("btnLogin")!);

        Assert.True(auth.loggedin);
        Assert.True(tabs.IsVisible);
        var countries = main.FindControl<ucCountries>("ucCountries")!.FindControl<DataGrid>("dgCountries")!;
        Assert.Contains(countries.ItemsSource.Cast<jsonCountry>(), c => c.name == "Россия");
        main.Close();
    }

    [AvaloniaFact]
    public void WrongPassword_ShowsErrorAndKeepsDialog()
    {
        var main = new MainWindow();
        main.Show();
        var auth = Dialog<AuthWindow>(main);
        Type(auth, "txtLogin", "oper1");
        Type(auth, "txtPassword", "wrong");
        Click(auth.FindControl<Button>("btnLogin")!);

        Assert.False(auth.loggedin);
        Assert.True(auth.IsVisible);
        // The error box is owned by the sign-in dialog, not by the main window.
        Assert.Contains("401", Dialog<InfoWindow>(auth).MsgContent);
        main.Close();
    }
}
