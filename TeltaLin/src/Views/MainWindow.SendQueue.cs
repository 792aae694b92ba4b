/*
 * Manages the server-side message queue and the operator's current call. Queued messages are
 * fetched over HTTP into jsonQueueItem rows, one parent row per message with child rows for its
 * extra chunks, and shown in a hierarchical grid whose selection drives the text pane and the Edit
 * and Delete buttons. Send and delete call the server and then re-run btnQueueShow_Click to
 * refresh the grid, while edit loads the full message into the telegram form. UDP callbacks and
 * the post-office dialog start or end calls through the shared currentCallInfo state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Sockets;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Models.TreeDataGrid;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;

using TeltaLin;
using TeltaLin.DAO;
using TeltaLin.Models;
using TeltaLin.Models.Oper;
using TeltaLin.Models.json;
using static TeltaLin.Models.json.MsgListRequestResult;

using Avalonia.Controls.Documents;
using System.Text.Json.Serialization;
using static TeltaLin.Models.json.MsgListRequestResult.jsonMessage;


namespace TeltaLin.Views;
public partial class MainWindow : Window
{
    /// <summary>
    /// Rebuilds the whole queue view on each call; send and delete also call it directly to refresh
    /// after they change the queue.
    /// </summary>
    private async void btnQueueShow_Click(object sender, RoutedEventArgs args)
    {
        MsgListRequestResult res;
        try
        {
            // If the request throws, an error dialog is shown and the grid and text pane keep
            // their previous contents.
            res = HTTPUtils.GetRequest<MsgListRequestResult>("messages/queue", "");
        }
        catch (Exception ex)
        {
            var info = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = ex.Message,
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            await info.ShowDialog(this);
            return;
        }

        // The text pane is cleared because the grid gets a new source below and its selection
        // starts empty.
        tlgQueueText.Text = "";

        var queueItems = new List<jsonQueueItem>();

        decimal total = 0;
        foreach (var msg in res.messages)
        {
            var item = new jsonQueueItem();
            item.message_id = msg.id;
            // The first chunk supplies the parent row's serial number and text; chunks after it
            // become child rows in the loop below.
            item.serial_no = msg.chunks.First().serialNo;
            // Only the first ten characters are formatted and any extra ones are dropped, e.g.
            // "9161234567" becomes "(916) 123-45-67"; shorter or missing numbers leave the phone
            // column empty.
            if (msg.call != null && msg.call.callPhone != null && msg.call.callPhone.Length >= 10)
                item.pay_phone = $"({msg.call.callPhone.Substring(0, 3)}) {msg.call.callPhone.Substring(3, 3)}-{msg.call.callPhone.Substring(6, 2)}-{msg.call.callPhone.Substring(8, 2)}";
            item.tarif_name = msg.service.tariff.name;
            item.created = msg.created;
            item.tarif_cost = msg.tarif_cost;
            item.nds_cost = msg.nds_cost;
            // Cost fields are set only on parent rows, so child rows show empty cost columns.
            item.full_cost = msg.tarif_cost + msg.nds_cost;
            item.chunk_text = msg.chunks.First().resolvedFullText;
            // Starts at index 1 because chunk 0 is already on the parent row; child rows carry
            // their own chunk_id and the parent's message_id.
            for (var i = 1; i < msg.chunks.Count; i++)
            {
                var chunk = new jsonQueueItem();
                chunk.message_id = msg.id;
                if (msg.call != null && msg.call.callPhone != null && msg.call.callPhone.Length >= 10)
                    chunk.pay_phone = $"({msg.call.callPhone.Substring(0, 3)}) {msg.call.callPhone.Substring(3, 3)}-{msg.call.callPhone.Substring(6, 2)}-{msg.call.callPhone.Substring(8, 2)}";
                chunk.tarif_name = msg.service.tariff.name;
                chunk.created = msg.created;
                chunk.chunk_id = msg.chunks[i].id;
                chunk.serial_no = msg.chunks[i].serialNo;
                chunk.chunk_text = msg.chunks[i].resolvedFullText;
                item.chunks.Add(chunk);
            }

            queueItems.Add(item);
            total += item.full_cost ?? 0;
        }

        // Only top-level rows are sorted; Nullable.Compare puts rows with a null serial number
        // before those with a value.
        queueItems.Sort((x, y) => { return Nullable.Compare(x.serial_no, y.serial_no); });

        HierarchicalTreeDataGridSource<jsonQueueItem> gs = new HierarchicalTreeDataGridSource<jsonQueueItem>(queueItems);
        // The expander column takes child rows from each item's chunks list, giving one level of
        // nesting per message.
        gs.Columns.Add(new HierarchicalExpanderColumn<jsonQueueItem>(new TextColumn<jsonQueueItem, int>("ID", x => (int)x.message_id), x => x.chunks));
        gs.Columns.Add(new TextColumn<jsonQueueItem, int>("Кассовый номер", x => (int)x.serial_no));
        gs.Columns.Add(new TextColumn<jsonQueueItem, string>("Телефон", x => x.pay_phone));
        gs.Columns.Add(new TextColumn<jsonQueueItem, string>("Направление", x => x.tarif_name));
        gs.Columns.Add(new TextColumn<jsonQueueItem, DateTime>("Время создания", x => (DateTime)x.created));
        gs.Columns.Add(new TextColumn<jsonQueueItem, decimal?>("По тарифу", x => x.tarif_cost));
        gs.Columns.Add(new TextColumn<jsonQueueItem, decimal?>("НДС", x => x.nds_cost));
        gs.Columns.Add(new TextColumn<jsonQueueItem, decimal?>("Всего с НДС", x => x.full_cost));

        // A new source and selection model are built on each refresh, so the handler is attached
        // to the fresh selection model each time.
        gs.RowSelection.SelectionChanged += tdgQueue_SelectionChanged;
        tdgQueue.Source = gs;
        // Called by hand with nulls (the handler ignores its arguments) to sync the text pane and
        // buttons with the empty selection.
        tdgQueue_SelectionChanged(null, null);

        // Send is allowed only when the queue has at least one message.
        btnQueueSend.IsEnabled = queueItems.Count > 0;
    }
    /// <summary>
    /// Shows the first selected row's chunk text, which for a child row is that chunk's own text,
    /// and enables Edit and Delete only while a row is selected.
    /// </summary>
    private void tdgQueue_SelectionChanged(object sender, Avalonia.Controls.Selection.TreeSelectionModelSelectionChangedEventArgs<jsonQueueItem> e)
    {
        if (tdgQueue.RowSelection.Count > 0)
        {
            tlgQueueText.Text = ((jsonQueueItem)tdgQueue.RowSelection.SelectedItems[0]).chunk_text;
            btnQueueDelete.IsEnabled = true;
            btnQueueEdit.IsEnabled = true;
        }
        else
        {
            tlgQueueText.Text = "";
            btnQueueDelete.IsEnabled = false;
            btnQueueEdit.IsEnabled = false;
        }
    }
    /// <summary>
    /// When a call is active, sending needs confirmation because a successful send ends that call;
    /// any answer other than Yes cancels.
    /// </summary>
    private async void btnQueueSend_Click(object sender, RoutedEventArgs args)
    {
        if (currentCallInfo != null)
        {
            var info = new InfoWindow(InfoWindow.Buttons.YesNo, InfoWindow.InfoIcon.Question)
            {
                MsgContent = "Нажмите Да для завершения текущего звонка.",
                MsgCaption = "Текущий звонок",
                Title = "Телеграммы"

            };
            await info.ShowDialog(this);
            if (info.ButtonPressed != InfoWindow.ButtonResult.Yes)
                return;
        }

        try
        {
            HTTPUtils.GetRequest("messages/queue/send", null);
        }
        catch (Exception ex)
        {
            await InfoWindow.ShowError(this, ex);
            return;
        }
        // The call is dropped only after the send request succeeded, then the queue is reloaded.
        if (currentCallInfo != null) DropCall();
        btnQueueShow_Click(sender, args);
    }
    /// <summary>
    /// A selected child row carries its parent's message_id, so Edit always loads the whole
    /// message, which is kept in currentMessage.
    /// </summary>
    private void btnQueueEdit_Click(object sender, RoutedEventArgs args)
    {
        try
        {
            currentMessage = HTTPUtils.GetRequest<jsonMessage>($"messages/{((jsonQueueItem)tdgQueue.RowSelection.SelectedItems[0]).message_id}", "");
        }
        catch (Exception ex)
        {
            InfoWindow.ShowError(this, ex);
            return;
        }
        LoadMessageForEdit(currentMessage);
    }
    /// <summary>
    /// Fills the telegram form from a message and switches to the telegram tab.
    /// </summary>
    private void LoadMessageForEdit(jsonMessage msg)
    {
        txtMessageId.Text = msg.id.ToString();
        txtAddressee.Text = msg.telex.addressee;
        txtPostCode.Text = msg.telex.postend;
        txtDelivery.Text = msg.telex.serveDate;
        txtSignedBy.Text = msg.telex.sign;
        txtAddress.Text = msg.telex.street;
        txtTlxCode.Text = msg.telex.tlindex;
        txtReceipt.Text = msg.notification;
        txtTlxText.Text = "";
        // Each chunk's text is followed by CRLF, including the last one, so the joined text ends
        // with a line break.
        foreach (var chunk in msg.chunks)
        {
            txtTlxText.Text += chunk.text + "\r\n";
        }
        txtTlxNote.Text = msg.note;

        // townId is stored before PrepareDataForTelegram is called with the same town id.
        townId = msg.telex.townId;
        PrepareDataForTelegram(msg.telex.townId);

        TlxService ts = tlxServices.Find(x => x.service_id == msg.service.id);
        // Selects the first category whose kind id is in the service's kind list.
        foreach (var it in cmbTlxCategory.Items)
        {
            if (ts.intKindList.Contains((it as KindReq).svckind_id))
            {
                cmbTlxCategory.SelectedItem = it;
                break;
            }
        }

        foreach (var i in ts.intKindList)
        {
            // Iterates over a copy of the items, so the loop is not disturbed if the double-tap
            // handler changes lbKindAvailable.Items; each matching kind is selected and passed to
            // that handler.
            foreach (var it in lbKindAvailable.Items.ToList())
            {
                if (ts.intKindList.Contains((it as KindReq).svckind_id))
                {
                    lbKindAvailable.SelectedItem = it;
                    lbKindAvailable_DoubleTapped(null, null);
                }
            }
        }

        tabMain.SelectedItem = tiTelex;
    }
    /// <summary>
    /// Deletes the whole message of the selected row, including when a child row is selected, and
    /// reloads the queue on success.
    /// </summary>
    private void btnQueueDelete_Click(object sender, RoutedEventArgs args)
    {
        try
        {
            HTTPUtils.DeleteRequest($"messages/queue/{((jsonQueueItem)tdgQueue.RowSelection.SelectedItems[0]).message_id}/drop", null);
        }
        catch (Exception ex)
        {
            var info = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = ex.Message,
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            info.ShowDialog(this);
            return;
        }
        btnQueueShow_Click(sender, args);
    }
    /// <summary>
    /// UDP status messages only go to debug output.
    /// </summary>
    private void onUDPState(string msg)
    {
        System.Diagnostics.Debug.WriteLine("UDPListener: " + msg);
    }
    private void onUDPError(string msg)
    {
        System.Diagnostics.Debug.WriteLine("UDPListener ERROR: " + msg);
        // The dialog is created through the UI dispatcher because window controls must be touched
        // on the UI thread.
        Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(() =>
        {
            var info = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = "Ошибка при приеме UDP:\n" + msg + "\n\nСообщите администратору системы.",
                MsgCaption = "Ошибка UDP",
                Title = "Телеграммы"
            };
            info.ShowDialog(this);
        });
    }
    /// <summary>
    /// Commands are matched by a case-insensitive prefix. For "answercall" the phone number is the
    /// text after the first colon, trimmed, e.g. "AnswerCall: 9161234567" gives "9161234567"; a
    /// message without a colon is ignored.
    /// </summary>
    private void onUDPData(string data, string remotehost, int remoteport)
    {
        if (data.ToLower().StartsWith("answercall"))
        {
            var comps = data.Split(':');
            if (comps.Length < 2)
                return;
            string aonPhone = comps[1].Trim();

            // The region lookup and control updates run on the UI thread. If no region matches the
            // returned id, FirstOrDefault gives null and the region selection is cleared.
            Dispatcher.UIThread.InvokeAsync(() =>
            {
                int regionId = HTTPUtils.GetRequest<int>("locations/regions/byPhone", $"phone={Uri.EscapeDataString(aonPhone)}");
                cmbRegions.SelectedItem = cmbRegions.ItemsSource.Cast<jsonRegion>().FirstOrDefault(x => x.id == regionId);

                txtAonPhone.Text = aonPhone;
                txtOperPhone.Text = aonPhone;
                tabMain.SelectedItem = tiAbon;
                Activate();
                this.BringIntoView();
            });
        }
        // A "dropcall" message ends the current call on the UI thread.
        if (data.ToLower().StartsWith("dropcall"))
        {
            Dispatcher.UIThread.InvokeAsync(() =>
            {
                DropCall();
            });
        }
    }
    /// <summary>
    /// Starts a call for a post-office abonent chosen in a dialog limited to the selected region.
    /// </summary>
    private async void btnPostOffice_Click(object sender, RoutedEventArgs e)
    {
        if (cmbRegions.SelectedItem == null)
        {
            var info = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = "Сначала выберите регион.",
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            info.ShowDialog(this);
            return;
        }

        var w = new POSelectorWindow(((jsonRegion)cmbRegions.SelectedItem).id);
        await w.ShowDialog(this);
        // An abonent id of 0 means nothing was chosen, and nothing else happens.
        if (w.fgAbonentId != 0)
        {
            // Any active call is dropped before the new one is created on the server.
            if (currentCallInfo != null) DropCall();

            try
            {
                currentCallInfo = HTTPUtils.PostRequest<jsonCall>("calls/fg/create", new jsonFGCallCreate()
                {
                    callId = null,
                    fgAbonentId = w.fgAbonentId,
                    fgPlaceId = w.fgPlaceId
                });
            }
            catch (Exception ex)
            {
                await InfoWindow.ShowError(this, ex);
                return;
            }

            txtAonPhone.Text = currentCallInfo.aonPhone;
            txtOperPhone.Text = currentCallInfo.aonPhone;
            txtPayPhone.Text = currentCallInfo.payPhone;
            txtINN.Text = currentCallInfo.inn;
            txtJAddress.Text = currentCallInfo.jAddress;
            txtKPP.Text = currentCallInfo.kpp;
            txtName.Text = currentCallInfo.name;
            txtPAddress.Text = currentCallInfo.address;
            txtAbonent.Text = currentCallInfo.name + " | " + ((currentCallInfo.favance) ? "АВАНС" : "КРЕДИТ");
            txtCurrCall.Text = txtOperPhone.Text;

            tiAdvert.IsEnabled = true;
            // Both restriction panels are hidden first, so notices from an earlier call do not
            // stay visible.
            tlxPermission.IsVisible = false;
            advPermission.IsVisible = false;
            // Restrictions of type 1 show the telegram notice. Type 2 shows the advert notice and
            // disables the advert tab. In each case the reason text comes from the first
            // restriction of that type.
            if (currentCallInfo.restrictions.Count(x => x.msgTypeId == 1 && x.restriction != "") > 0)
            {
                tlxPermission.IsVisible = true;
                txtTlxRestriction.Text = "Лимит: \r\nПричина запрета: " + currentCallInfo.restrictions.First(x => x.msgTypeId == 1).restriction + "\r\n";
            }
            if (currentCallInfo.restrictions.Count(x => x.msgTypeId == 2 && x.restriction != "") > 0)
            {
                advPermission.IsVisible = true;
                txtAdvRestriction.Text = "Лимит: \r\nПричина запрета: " + currentCallInfo.restrictions.First(x => x.msgTypeId == 2).restriction + "\r\n";
                tiAdvert.IsEnabled = false;
            }

            cmbRegions.SelectedItem = cmbRegions.ItemsSource.Cast<jsonRegion>().FirstOrDefault(x => x.id == currentCallInfo.regionId);
            tiTelex.IsEnabled = true;

            // RowSelection is null until a queue source exists, and a null count compares as
            // false, which keeps Edit disabled.
            btnQueueEdit.IsEnabled = tdgQueue.RowSelection?.Count > 0;
            btnCallClear.IsVisible = true;
        }
    }
    public void btnRegister_click(object sender, RoutedEventArgs args)
    {
        // Removes from the entered text every character that appears in the mask once its '0'
        // digit placeholders are taken out. For example, with mask "(000) 000-00-00", "(916)
        // 123-45-67" becomes "9161234567".
        BeginCall(new string(txtOperPhone.Text.Where(x => !txtOperPhone.Mask.Replace("0", "").Contains(x)).ToArray()));
    }
    /// <summary>
    /// Ends the current call on request.
    /// </summary>
    private void btnCallClear_Click(object sender, RoutedEventArgs e)
    {
        DropCall();
    }
}
