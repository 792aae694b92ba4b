using System;
using Avalonia.Controls;

namespace GarbeTec.Views;

/// <summary>
/// Hosts every administration screen as a tab and signs in before any of them is shown.
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
        // The screens open their edit dialogs modal to this window.
        ucCountries.parentW = this;
        ucProvince.parentW = this;
        ucCities.parentW = this;
        ucTerritory.parentW = this;
        ucTerritoryStruct.parentW = this;
        ucPostOffices.parentW = this;
        ucPOforCopy.parentW = this;
        ucTariffs.parentW = this;
        ucPayPhones.parentW = this;
        ucMassMediaInfo.parentW = this;
        ucMassMediaAddress.parentW = this;
        ucMassMediaContact.parentW = this;
        ucMassMediaRubrics.parentW = this;
        ucMassMediaTiming.parentW = this;
        ucMassMediaBlocks.parentW = this;
        ucRubrics.parentW = this;
        ucMediaServices.parentW = this;
        ucCosts.parentW = this;
        ucMediaFees.parentW = this;
        ucDeliveryAddress.parentW = this;
        ucMediaDeliveryTime.parentW = this;
        ucFormattingTemplates.parentW = this;
    }

    private async void Window_Opened(object? sender, EventArgs e)
    {
        AuthWindow w = new AuthWindow();
        await w.ShowDialog(this);
        if (!w.loggedin)
        {
            Close();
        }
        else
        {
            // The visible screen loads on its first layout.
            tabMain.IsVisible = true;
        }
    }
}
