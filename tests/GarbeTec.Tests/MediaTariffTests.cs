/*
 * Runs the media tariff and delivery screens through MediaScreen.Jobs, each test adding, renaming
 * and deleting a row keyed by one text field. The broadcasts screen is only loaded and checked for
 * known rows.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using ZenveTor;
using ZenveTor.Models;
using static GarbeTec.Tests.TestEnv;

namespace GarbeTec.Tests;

public class MediaTariffTests
{
    [AvaloniaFact]
    public void Services_AddEditDelete() =>
        MediaScreen.Jobs<winServices, MediaService>(new ucServices(), "dgServices", "serviceName", r => r.name);

    [AvaloniaFact]
    public void Costs_AddEditDelete() =>
        MediaScreen.Jobs<winCosts, MediaCost>(new ucCosts(), "dgCosts", "txtComment", r => r.comment);

    [AvaloniaFact]
    public void Fees_AddEditDelete() =>
        MediaScreen.Jobs<winFees, MediaFee>(new ucFees(), "dgFees", "txtComment", r => r.comment);

    [AvaloniaFact]
    public void DeliveryAddresses_AddEditDelete() =>
        MediaScreen.Jobs<winDeliveryAddress, DeliveryAddress>(new ucDeliveryAddress(), "dgAddress", "txtName", r => r.name);

    [AvaloniaFact]
    public void DeliveryTimes_AddEditDelete() =>
        MediaScreen.Jobs<winDeliveryTime, DeliveryTime>(new ucDeliveryTime(), "dgTimes", "txtNote", r => r.note);

    [AvaloniaFact]
    public void Templates_AddEditDelete() =>
        MediaScreen.Jobs<winFormattingTemplate, FormattingTemplate>(new ucFormattingTemplates(), "dgTemplates", "txtName", r => r.name);

    [AvaloniaFact]
    public void Broadcasts_LoadAddressesAndAdverts()
    {
        // Sign-in comes before the screen is created and shown, because no helper does it here.
        GarbeTec.DAO.HTTPUtils.DoLogin("oper1", "oper1pass");
        var uc = new ucBroadcasts();
        var w = new Window { Content = uc };
        w.Show();
        Pump();
        // The address is expected with one advert, and the broadcast with its rubric name.
        Assert.Contains(uc.FindControl<DataGrid>("dgAddress")!.ItemsSource.Cast<DeliveryAddress>(), a => a.name == "Северные вести" && a.ads == 1);
        Assert.Contains(uc.FindControl<DataGrid>("dgBroadcasts")!.ItemsSource.Cast<Broadcast>(), b => b.message == "Поздравляем Анну с юбилеем!" && b.rubricName == "Поздравления");
        w.Close();
    }
}
