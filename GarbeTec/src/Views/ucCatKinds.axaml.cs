using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using GarbeTec.DAO;
using GarbeTec.Models;

namespace GarbeTec.Views;

public partial class ucCatKinds : UserControl
{
    public ucCatKinds()
    {
        InitializeComponent();
    }

    private void UserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        // Designer previews skip the web request; a resize keeps the chosen tariff.
        if (Design.IsDesignMode || cmbTariffCat.ItemsSource != null)
            return;

        // Fetches tariffs on the first layout, keeping only message type 1.
        cmbTariffCat.ItemsSource = HTTPUtils.GetRequest<List<jsonTarif>>("tariffs", "").Where(x => x.msgtype.id == 1);
    }
}
