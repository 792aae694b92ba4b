/*
 * Event handlers for the main window. They load the message archive into a hierarchical tree grid,
 * colour rows by state, report on the current selection, and change the request panel and the
 * correspondence grid from radio buttons. The archive click handler gets the data from
 * getArchiveItems and builds one parent row per message from its first chunk. Any further chunks
 * become child rows, and the handler adds up a running total of the messages' costs. The grid's
 * row selection then drives the count and sum label and the message and notification text boxes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;

using Avalonia.Controls;
using Avalonia.Controls.Models.TreeDataGrid;
using Avalonia.Controls.Selection;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Metadata;
using Avalonia.Controls.Primitives;
using System.CodeDom.Compiler;


using System.Net.Http.Headers;

using Avalonia.Media.Imaging;
using System.Diagnostics;
using Avalonia.Platform.Storage;

using System.Text.Json;
using Avalonia.Threading;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using Avalonia.Controls.ApplicationLifetimes;
using GarbeTec.Models;
using Avalonia;
using System.Net.Sockets;
using Avalonia.Media.Immutable;
using Avalonia.Rendering.Composition;

namespace TlxKSSARM.Views;

public partial class MainWindow : Window
{

    /// <summary>
    /// Loading fails as a whole: any exception from the fetch clears the grid and the total label,
    /// shows a stop dialog and returns before any rows are built.
    /// </summary>
    void btnShowArchive_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        GarbeTec.Models.MsgListRequestResult resultMessage;
        try
        {
            // Only this fetch is inside the try, so exceptions thrown while mapping the result
            // below are not caught here.
            resultMessage = getArchiveItems();
        }
        catch (Exception ex)
        {
            Debug.WriteLine("ERROR: " + ex.Message);
            tdgArchive.Source = null;
            txtTotal.Text = "";
            new TeltaLin.Views.InfoWindow(TeltaLin.Views.InfoWindow.Buttons.OK, TeltaLin.Views.InfoWindow.InfoIcon.Stop)
                { MsgContent = ex.Message, MsgCaption = "Ошибка выполнения", Title = "Телеграммы" }.ShowDialog(this);
            return;
        }

        // Only top-level message rows go into this list, and child chunk rows hang off each item's
        // chunks collection.
        var source = new List<jsonArchiveItem>();
        decimal totalsum = 0;
        foreach (var resultitem in resultMessage.messages)
        {
            var item = new jsonArchiveItem();
            item.message_id = resultitem.id;
            // Each message must have at least one chunk, since First() throws on an empty list.
            // The parent row takes the first chunk's serial, sending time, channel, sector, index
            // and text.
            item.full_serial = resultitem.chunks.First().fullSerial;
            item.aon_phone = resultitem.call.aonPhone;

            // The payer phone must have at least ten characters and is grouped as 3-3-2-2, so
            // "4951234567" becomes "(495) 123-45-67". A shorter string makes Substring throw.
            if (resultitem.call.payPhone is not null)
                item.pay_phone = "(" + resultitem.call.payPhone.Substring(0, 3) + ") " + resultitem.call.payPhone.Substring(3, 3) + "-"
                    + resultitem.call.payPhone.Substring(6, 2) + "-" + resultitem.call.payPhone.Substring(8, 2);

            item.f_send_request = resultitem.f_send_request;
            item.tarif_name = resultitem.service.tariff.name;
            item.state_id = resultitem.state.state.id;
            item.state_name = resultitem.state.state.name;
            item.created = resultitem.created;
            item.sended = resultitem.chunks.First().sent;
            item.chanell_no = resultitem.chunks.First().chanellNo;
            item.sector = resultitem.chunks.First().sector;
            item.tlg_chanell = resultitem.chunks.First().tlgChanell;
            // The index column and tlg_chanell both show the first chunk's tlgChanell value.
            item.tlindex = resultitem.chunks.First().tlgChanell;
            item.tarif_cost = resultitem.tarif_cost;
            item.nds_cost = resultitem.nds_cost;
            // The full cost is the tariff plus VAT, for example 100.00 + 20.00 = 120.00, and only
            // parent rows get costs.
            item.full_cost = resultitem.tarif_cost + resultitem.nds_cost;
            item.chunk_text = resultitem.chunks.First().resolvedFullText;
            item.operatorname = resultitem.@operator.name;
            item.notification = resultitem.notification;

            // The loop starts at 1 because chunk 0 is already shown in the parent row. Each later
            // chunk becomes a child row that copies the message-level fields but has its own id,
            // serial, sending time, text and channel. Child rows leave sector, index, costs and
            // notification unset.
            for (int i = 1; i < resultitem.chunks.Count; i++)
            {
                var chunkitem = new jsonArchiveItem();
                chunkitem.message_id = resultitem.id;
                chunkitem.aon_phone = resultitem.call.aonPhone;
                if (resultitem.call.payPhone is not null)
                    chunkitem.pay_phone = "(" + resultitem.call.payPhone.Substring(0, 3) + ") " + resultitem.call.payPhone.Substring(3, 3) + "-"
                        + resultitem.call.payPhone.Substring(6, 2) + "-" + resultitem.call.payPhone.Substring(8, 2);

                chunkitem.f_send_request = resultitem.f_send_request;
                chunkitem.tarif_name = resultitem.service.tariff.name;
                chunkitem.state_id = resultitem.state.state.id;
                chunkitem.state_name = resultitem.state.state.name;
                chunkitem.created = resultitem.created;
                chunkitem.chunk_id = resultitem.chunks[i].id;
                chunkitem.full_serial = resultitem.chunks[i].fullSerial;
                chunkitem.sended = resultitem.chunks[i].sent;
                chunkitem.chunk_text = resultitem.chunks[i].resolvedFullText;
                chunkitem.tlg_chanell = resultitem.chunks[i].tlgChanell;
                chunkitem.operatorname = resultitem.@operator.name;

                // Child rows are added to the parent's chunks collection, which the expander
                // column reads to show the nested rows.
                item.chunks.Add(chunkitem);
            }

            source.Add(item);
            // Only parent rows add to the total, so a message split into several chunks is counted
            // once.
            totalsum += (decimal)item.full_cost;
        }
        // Sending time, channel and costs stay nullable: an unsent message has no sending time or
        // channel, and child rows never set chanell_no or the costs, so those cells stay empty.
        var treeSource = new HierarchicalTreeDataGridSource<jsonArchiveItem>(source)
        {
            Columns =
        {
            new HierarchicalExpanderColumn<jsonArchiveItem>(
                new TextColumn<jsonArchiveItem,int>(
                    "id",x => (int)x.message_id),
                x => x.chunks),
            new TextColumn<jsonArchiveItem, string>(
                "Кассовый номер",
                x => x.full_serial),
            new TextColumn<jsonArchiveItem, string>(
                "АОН",
                x => x.aon_phone),
             new TextColumn<jsonArchiveItem, string>(
                "Телефон",
                x => x.pay_phone),
            new TextColumn<jsonArchiveItem, string>(
                "Тариф",
                x => x.tarif_name),
            new TextColumn<jsonArchiveItem, System.DateTime>(
                "Время создания",
                x => (DateTime)x.created),
            new TextColumn<jsonArchiveItem, System.DateTime?>(
                "Отправлено",
                x => x.sended),
            new TextColumn<jsonArchiveItem, int?>(
                "Канал",
                x => x.chanell_no),
            new TextColumn<jsonArchiveItem, string>(
                "Сектор",
                x => x.sector),
            new TextColumn<jsonArchiveItem, string>(
                "Индекс",
                x => x.tlindex),
            new TextColumn<jsonArchiveItem, decimal?>(
                "По тарифу",
                x => x.tarif_cost),
             new TextColumn<jsonArchiveItem, decimal?>(
                "НДС",
                x => x.nds_cost),
             new TextColumn<jsonArchiveItem, decimal?>(
                "Всего с НДС",
                x => x.full_cost),
              new TextColumn<jsonArchiveItem, string>(
                "Состояние",
                x => x.state_name),
              new TextColumn<jsonArchiveItem, string>(
                "Оператор",
                x => x.operatorname)
            }


        };
        // Multiple selection lets the selection handler add up the costs of several rows at once.
        treeSource.RowSelection.SingleSelect = false;
        // A new source is built on every load, so the selection handler is attached to that new
        // source's selection model each time.
        treeSource.RowSelection.SelectionChanged += tdgArchive_SelectionChanged;
        // This runs on every load, so the handler is taken off first and the grid keeps one.
        tdgArchive.RowPrepared -= TdgArchive_RowPrepared;
        tdgArchive.RowPrepared += TdgArchive_RowPrepared;
        tdgArchive.Source = treeSource;
        // Shows the number of loaded messages over the server's totalElements and the summed cost.
        // With the "#,#0.00" format, 1234.5 becomes "1,234.50", using the current culture's
        // separators.
        txtTotal.Text = " Всего: "+resultMessage.messages.Count().ToString()+"/"+resultMessage.totalElements.ToString()+", сумма: "+totalsum.ToString("#,#0.00");
        // The grid is focused only when at least one row was loaded.
        if (treeSource.Items.Count() > 0) {
            tdgArchive.Focus();
        }
    }

    /// <summary>
    /// Called for each row the grid prepares, including rows it reuses for another item. The
    /// default branch sets the background to transparent so a reused row does not keep an earlier
    /// colour.
    /// </summary>
    private void TdgArchive_RowPrepared(object? sender, TreeDataGridRowEventArgs e)
    {
        var item = (jsonArchiveItem)e.Row.DataContext;
        
        // State ids 7 and 9 share one colour, and any id not listed here gets no colour.
        switch(item.state_id)
        {
            case 7: case 9: e.Row.Background = Brushes.Aqua; break;
            case 6: e.Row.Background = Brushes.LightPink; break;
            case 4: e.Row.Background = Brushes.Yellow; break;
            case 3: e.Row.Background = Brushes.LightGreen; break;
            default: e.Row.Background = Brushes.Transparent; break;
        }
    }

    void tdgArchive_SelectionChanged(object? sender, TreeSelectionModelSelectionChangedEventArgs<jsonArchiveItem> e)
    {
        // Child chunk rows have no full_cost, and Sum over decimal? skips nulls, so selecting
        // chunks adds nothing. For example, selecting a parent row worth 120.00 and two of its
        // chunks shows "Выбрано: 3, сумма: 120.00".
        txtSelectedTlx.Text = $" Выбрано: {tdgArchive.RowSelection.SelectedItems.Count}, " +
                $"сумма: {tdgArchive.RowSelection.SelectedItems.Sum(x => ((jsonArchiveItem)x).full_cost):#,#0.00}";

        // With an empty selection, the message and notification boxes keep whatever they showed
        // last.
        if (tdgArchive.RowSelection.SelectedItems.Count > 0)
        { 
            // When several rows are selected, the first selected item supplies the text shown. For
            // a child row this is that chunk's own text.
            tlgText.Text = ((jsonArchiveItem)tdgArchive.RowSelection.SelectedItems.First()).chunk_text; 
            txtNotification.Text = ((jsonArchiveItem)tdgArchive.RowSelection.SelectedItems.First()).notification;
        }
    }

    /// <summary>
    /// This handler is shared by the first radio group. The request-parameters panel is shown only
    /// while rb5 is checked, whichever button raised the event.
    /// </summary>
    void rbGr1_IsCheckedChanged(object sender, RoutedEventArgs e)
    {
        var rb = sender as RadioButton;
        Debug.WriteLine($"{rb.Name} - {rb.IsChecked.ToString()}");
        spRequestParams.IsVisible = rb5.IsChecked.Value;
    }

    /// <summary>
    /// This rebuilds the correspondence grid's header set for the selected mode. The columns get
    /// headers only and no bindings.
    /// </summary>
    void rbGr2_IsCheckedChanged(object sender, RoutedEventArgs e)
    {
        if (rb2_1.IsChecked.Value)
        {
            // The grid's columns are cleared before new ones are added, so switching modes
            // repeatedly does not pile up columns.
            dgOfficialCorrespondence.Columns.Clear();
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Индекс" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Сектор" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Номер" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Принято" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Порядковый номер" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Принято" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Кодовое слово" });
        }
        else 
        {
            // The other mode clears the columns again and puts the cash-serial column first.
            dgOfficialCorrespondence.Columns.Clear();
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header="Кассовый #" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "ИНдекс" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Сектор" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Номер" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Полный номер" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Отправлено" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Создано" });
            dgOfficialCorrespondence.Columns.Add(new DataGridTextColumn() { Header = "Индекс куда" });
        }
    }
}
