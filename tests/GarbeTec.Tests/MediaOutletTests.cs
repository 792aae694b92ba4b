/*
 * Runs the media outlet screens through one shared routine, MediaScreen.Jobs. It hosts a screen in
 * a window signed in as oper1, adds a row through its dialog, and can then rename and delete that
 * row. Each test names the dialog type, the row type, the grid, the text box that holds the key,
 * and how to read that key from a row.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using GarbeTec.Views;
using ZenveTor;
using ZenveTor.Models;
using static GarbeTec.Tests.TestEnv;

namespace GarbeTec.Tests;

/// <summary>Drives a media screen as a user does: hosted as MainWindow hosts it, signed in.</summary>
static class MediaScreen
{
    /// <summary>
    /// Adds a row through the screen's dialog (typing a unique text into <paramref name="box"/>), checks the
    /// grid shows it; then, where the screen has them, renames it through Edit and deletes it on Yes.
    /// </summary>
    public static void Jobs<TW, TRow>(UserControl uc, string grid, string box, Func<TRow, string> key,
        bool edit = true, bool delete = true) where TW : Window
    {
        GarbeTec.DAO.HTTPUtils.DoLogin("oper1", "oper1pass");
        // The dynamic assignment that follows needs the screen to have a settable parentW; without
        // one it throws at run time.
        var w = new Window { Content = uc, Width = 1200, Height = 700 };
        ((dynamic)uc).parentW = w;
        w.Show();
        Pump();
        var dg = uc.FindControl<DataGrid>(grid)!;
        // Returns null when no row has the text, which the delete check relies on.
        TRow Row(string text) => dg.ItemsSource.Cast<TRow>().FirstOrDefault(r => key(r) == text)!;
        // "Тест " plus eight hex digits, e.g. "Тест 1a2b3c4d"; an edit then appends " изм".
        string name = "Тест " + Guid.NewGuid().ToString("N")[..8];

        Click(uc.FindControl<Button>("btnAdd")!);
        Type(Dialog<TW>(w), box, name);
        Answer("OK");
        Assert.NotNull(Row(name));

        if (edit)
        {
            dg.SelectedItem = Row(name);
            Click(uc.FindControl<Button>("btnEdit")!);
            var d = Dialog<TW>(w);
            // The edit dialog must open showing the current text before that text is replaced.
            Assert.Equal(name, d.FindControl<TextBox>(box)!.Text);
            name += " изм";
            Type(d, box, name);
            Answer("OK");
            Assert.NotNull(Row(name));
        }
        if (delete)
        {
            dg.SelectedItem = Row(name);
            Click(uc.FindControl<Button>("btnDelete")!);
            Answer("Yes");
            Assert.Null(Row(name));
        }
        w.Close();
    }
}

public class MediaOutletTests
{
    [AvaloniaFact]
    public void Outlets_AddEditDelete() =>
        MediaScreen.Jobs<winMassMediaInfo, MassMedia>(new ucMassMediaInfo(), "dgMassMediaInfo", "mediaName", r => r.name);

    [AvaloniaFact]
    public void OutletAddresses_AddDelete() =>
        MediaScreen.Jobs<winMassMediaAddress, MassMediaAddress>(new ucMassMediaAddress(), "dgMassMediaAddress", "txtName", r => r.name, edit: false);

    [AvaloniaFact]
    public void OutletContacts_AddEditDelete() =>
        MediaScreen.Jobs<winMassMediaContact, MassMediaContact>(new ucMassMediaContact(), "dgMassMediaContact", "mediaFIO", r => r.fio);

    [AvaloniaFact]
    public void OutletRubrics_AddEditDelete() =>
        MediaScreen.Jobs<winMassMediaRubrics, MassMediaRubric>(new ucMassMediaRubrics(), "dgMassMediaRubric", "rubricName", r => r.name);

    [AvaloniaFact]
    public void OutletTimings_AddEditDelete() =>
        MediaScreen.Jobs<winMassMediaTiming, MassMediaTiming>(new ucMassMediaTiming(), "dgMassMediaTiming", "txtComment", r => r.note);

    [AvaloniaFact]
    public void OutletBlocks_AddEditDelete() =>
        MediaScreen.Jobs<winMassMediaBlocks, MassMediaBlock>(new ucMassMediaBlocks(), "dgMassMediaBlocks", "txtComment", r => r.note);

    [AvaloniaFact]
    public void Rubrics_AddRename() =>
        MediaScreen.Jobs<InputWindow, Rubric>(new ucRubrics(), "dgRubric", "txtInput", r => r.name, delete: false);
}
