/*
 * Loads two server telegram lists, the payment queue and the pocket, into two-level tree grids: a
 * message's first chunk is the parent row and each later chunk is a child row under it. Each show
 * handler fetches the list, shows an error dialog and stops on failure, and builds the row items.
 * It then attaches its selection handler to the new source, assigns the source, and calls the
 * handler once so the text box and buttons match the empty selection. Pocket edit and delete act
 * on the first selected row, and delete reloads the pocket afterwards. The rest routes Enter keys
 * to existing handlers, clears the advert form and fills the tariff lists.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.Collections.Generic;
using System.Linq;
using TeltaLin.Models.json;
using TeltaLin.DAO;
using Avalonia.Input;
using Avalonia.Controls.Models.TreeDataGrid;
using static TeltaLin.Models.json.MsgListRequestResult;

namespace TeltaLin.Views
{
    public partial class MainWindow : Window
    {
        // Кнопка "Отобразить" телеграммы для очереди на оплату
        private void btnPayQueueShow_Click(object sender, RoutedEventArgs args)
        {
            // An empty date picker sends an empty date.
            string url_args = "dateFrom=" + dtPayQueue1.SelectedDate?.ToString("yyyy.MM.dd") + "&dateTo=" + dtPayQueue2.SelectedDate?.ToString("yyyy.MM.dd");
            // Index 0 adds no region filter; any other entry is cast to jsonRegion, so every item
            // after the first must be one.
            if (cmbPayQueueRegions.SelectedIndex != 0)
                url_args += "&regionid=" + ((jsonRegion)cmbPayQueueRegions.SelectedItem).id.ToString();
            MsgListRequestResult msgListRequestResult = null;
            try
            {
                // Any failure here, whether network or parsing, ends in the dialog below, and the
                // grid keeps whatever it showed before.
                msgListRequestResult = HTTPUtils.GetRequest<MsgListRequestResult>("messages/payment/queue", url_args);
            }
            catch (Exception ex)
            {
                InfoWindow w = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
                {
                    MsgContent = ex.Message,
                    MsgCaption = "Ошибка",
                    Title = "Телеграммы"
                };
                w.ShowDialog(this);
                return;
            }
            tlgPayQueueText.Text = "";
            // Sums the full cost of parent rows only; child rows never get costs, so they add
            // nothing.
            decimal SumResult = 0;

            List<jsonPayQueueItem> items = new();
            foreach (MsgListRequestResult.jsonMessage msg in msgListRequestResult.messages)
            {
                jsonPayQueueItem newItem = new jsonPayQueueItem();
                newItem.message_id = msg.id;
                // A message with no chunks gets serial number -1 and the placeholder text below.
                newItem.serial_no = msg.chunks.Count > 0 ? msg.chunks.First().serialNo : -1;
                if ((msg.call != null) && (msg.call.callPhone != null))
                {
                    try
                    {
                        // Formats the first ten characters of the phone: "4951234567" becomes
                        // "(495) 123-45-67". A shorter string makes Substring throw, and the empty
                        // catch leaves the phone cell blank; characters past the tenth are
                        // dropped.
                        newItem.abonent_phone = "(" + msg.call.callPhone.Substring(0, 3) + ") " + msg.call.callPhone.Substring(3, 3) + "-" + msg.call.callPhone.Substring(6, 2) + "-" + msg.call.callPhone.Substring(8, 2);
                    }
                    catch (Exception ex) { }
                }
                newItem.tarif_name = msg.service.tariff.name;
                newItem.created = msg.created;
                newItem.tarif_cost = msg.tarif_cost;
                newItem.nds_cost = msg.nds_cost;
                // Costs are nullable, so full cost exists only when both parts do: 100 plus 20
                // gives 120, but a missing VAT makes the whole value null.
                newItem.full_cost = ((msg.tarif_cost != null) && (msg.nds_cost != null)) ? (msg.tarif_cost + msg.nds_cost) : null;
                newItem.chunk_text = msg.chunks.Count > 0 ? msg.chunks.First().resolvedFullText : " --- текст отсутствует ---";
                // Starts at 1 because chunk 0 is already shown by the parent row itself.
                for (int i = 1; i < msg.chunks.Count; i++)
                {
                    jsonPayQueueItem ChunkItem = new jsonPayQueueItem();
                    ChunkItem.message_id = msg.id;
                    if ((msg.call != null) && (msg.call.callPhone != null))
                    {
                        try
                        {
                            ChunkItem.abonent_phone = "(" + msg.call.callPhone.Substring(0, 3) + ") " + msg.call.callPhone.Substring(3, 3) + "-" + msg.call.callPhone.Substring(6, 2) + "-" + msg.call.callPhone.Substring(8, 2);
                        }
                        catch (Exception ex) { }
                    }
                    ChunkItem.tarif_name = msg.service.tariff.name;
                    ChunkItem.created = msg.created;
                    // Only child rows get a chunk id; the parent row leaves it unset.
                    ChunkItem.chunk_id = msg.chunks[i].id;
                    ChunkItem.serial_no = msg.chunks[i].serialNo;
                    ChunkItem.chunk_text = msg.chunks[i].resolvedFullText;

                    // Child rows carry no costs, so their cost cells stay empty.
                    newItem.chunks.Add(ChunkItem);
                }
                items.Add(newItem);
                // A message missing either tarif_cost or nds_cost has no full_cost and adds nothing
                // to the total.
                SumResult = SumResult + (newItem.full_cost ?? 0);
            }
            // Columns cast nullable fields with an explicit cast, so a row with a null id or serial
            // number throws when that cell is read; a null cost leaves its cell empty.
            HierarchicalTreeDataGridSource<jsonPayQueueItem> payqueue_source = new HierarchicalTreeDataGridSource<jsonPayQueueItem>(items)
            {
                Columns =
                {
                    new HierarchicalExpanderColumn<jsonPayQueueItem>(
                        new TextColumn<jsonPayQueueItem, int>("ID", x => (int)x.message_id),
                        x => x.chunks),
                    new TextColumn<jsonPayQueueItem, int>("Кассовый номер", x => (int)x.serial_no),
                    new TextColumn<jsonPayQueueItem, string>("Телефон", x => x.abonent_phone),
                    new TextColumn<jsonPayQueueItem, string>("Направление", x => x.tarif_name),
                    new TextColumn<jsonPayQueueItem, DateTime>("Время создания", x => x.created),
                    new TextColumn<jsonPayQueueItem, decimal?>("По тарифу", x => x.tarif_cost),
                    new TextColumn<jsonPayQueueItem, decimal?>("НДС", x => x.nds_cost),
                    new TextColumn<jsonPayQueueItem, decimal?>("Всего с НДС", x => x.full_cost)
                }
            };
            // Every click builds a new source with its own selection model, so the handler is
            // attached to that model before it becomes the grid's source.
            payqueue_source.RowSelection.SelectionChanged += tdgPayQueue_SelectionChanged;
            tdgPayQueue.Source = payqueue_source;
            // The handler ignores its arguments, so passing nulls is enough to clear the text and
            // disable the buttons for the fresh, unselected grid.
            tdgPayQueue_SelectionChanged(null, null);
        }


        private void tdgPayQueue_SelectionChanged(object sender, Avalonia.Controls.Selection.TreeSelectionModelSelectionChangedEventArgs<jsonPayQueueItem> e)
        {
            // Only the first selected row counts; a child row shows its own chunk text, and a
            // parent row shows the first chunk's text.
            tlgPayQueueText.Text = this.tdgPayQueue.RowSelection.SelectedItems.Count == 0 ? "" : ((jsonPayQueueItem)this.tdgPayQueue.RowSelection.SelectedItems[0]).chunk_text;
            // Delete and Send are both enabled whenever at least one row is selected.
            this.btnPayQueueDelete.IsEnabled = this.tdgPayQueue.RowSelection.Count > 0;
            this.btnPayQueueSend.IsEnabled = this.tdgPayQueue.RowSelection.Count > 0;
        }

        public void cmbPayQueueRegions_selectionchanged(object sender, SelectionChangedEventArgs args)
        {

        }



        // Кнопка "Отобразить" телеграммы для кармана сообщений
        public void btnPocketShow_Click(object sender, RoutedEventArgs args)
        {
            MsgListRequestResult msgListRequestResult = null;
            try
            {
                msgListRequestResult = HTTPUtils.GetRequest<MsgListRequestResult>("messages/pocket", "");
            }
            catch (Exception ex)
            {
                InfoWindow w = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
                {
                    MsgContent = ex.Message,
                    MsgCaption = "Ошибка",
                    Title = "Телеграммы"
                };
                w.ShowDialog(this);
                return;
            }
            // Cleared first; the selection handler called at the end sets it again from the new
            // grid.
            tlgPocketText.Text = "";
            List<jsonPocketItem> items = new();
            foreach (MsgListRequestResult.jsonMessage msg in msgListRequestResult.messages)
            {
                // Pocket rows carry no phone or cost data, so the grid below has only id, serial
                // number, tariff and creation time.
                jsonPocketItem newItem = new jsonPocketItem
                {
                    message_id = (int)msg.id,
                    serial_no = msg.chunks.Count > 0 ? msg.chunks.First().serialNo : -1,
                    tarif_name = msg.service.tariff.name,
                    created = msg.created,
                    chunk_text = msg.chunks.Count > 0 ? msg.chunks.First().resolvedFullText : " --- текст отсутствует ---"
                };
                // Same split as in the payment queue: chunk 0 is the parent row, and chunks from
                // index 1 become children.
                for (int i = 1; i < msg.chunks.Count; i++)
                {
                    jsonPocketItem ChunkItem = new jsonPocketItem();
                    ChunkItem.message_id = (int)msg.id;
                    ChunkItem.tarif_name = msg.service.tariff.name;
                    ChunkItem.created = msg.created;
                    ChunkItem.chunk_id = (int)msg.chunks[i].id;
                    ChunkItem.serial_no = msg.chunks[i].serialNo;
                    ChunkItem.chunk_text = msg.chunks[i].resolvedFullText;
                    newItem.chunks.Add(ChunkItem);
                }
                items.Add(newItem);
            }
            HierarchicalTreeDataGridSource<jsonPocketItem> pocket_source = new HierarchicalTreeDataGridSource<jsonPocketItem>(items)
            {
                Columns =
                {
                    new HierarchicalExpanderColumn<jsonPocketItem>(
                        new TextColumn<jsonPocketItem, int>("id", x => x.message_id),
                        x => x.chunks),
                    new TextColumn<jsonPocketItem, int>("Кассовый номер", x => (int)x.serial_no),
                    new TextColumn<jsonPocketItem, string>("Направление", x => x.tarif_name),
                    new TextColumn<jsonPocketItem, DateTime>("Время создания", x => x.created),
                }
            };
            // Same order as the payment queue: attach to the new selection model, assign the
            // source, then sync the text box and buttons.
            pocket_source.RowSelection.SelectionChanged += RowSelection_SelectionChanged;
            tdgPocket.Source = pocket_source;
            RowSelection_SelectionChanged(null, null);
        }

        private void RowSelection_SelectionChanged(object sender, Avalonia.Controls.Selection.TreeSelectionModelSelectionChangedEventArgs<jsonPocketItem> e)
        {
            tlgPocketText.Text = this.tdgPocket.RowSelection.SelectedItems.Count == 0 ? "" : ((jsonPocketItem)this.tdgPocket.RowSelection.SelectedItems[0]).chunk_text;
            this.btnPocketDelete.IsEnabled = this.tdgPocket.RowSelection.Count > 0;
            // Edit and Delete depend on a selection because both read SelectedItems[0].
            this.btnPocketEdit.IsEnabled = this.tdgPocket.RowSelection.Count > 0;
        }

        public void btnPocketEdit_Click(object sender, RoutedEventArgs args)
        {
            // Loads the full message again by id rather than using the list row, since editing
            // needs the complete message.
            try
            {
                // The message id comes from the first selected row, so selecting a child chunk
                // still opens its whole message. The result goes into the shared currentMessage
                // field, which the next line then loads into the editor.
                currentMessage = HTTPUtils.GetRequest<jsonMessage>("messages/" + ((jsonPocketItem)this.tdgPocket.RowSelection.SelectedItems[0]).message_id.ToString(), "");
            }
            catch (Exception ex)
            {
                // The method returns on failure, so the editor is left untouched.
                InfoWindow.ShowError(this, ex);
                return;
            }
            LoadMessageForEdit(currentMessage);
        }

        public void btnPocketDelete_Click(object sender, RoutedEventArgs args)
        {
            try
            {
                // Deletion works on the whole message: a selected child row sends its parent
                // message id. The request has no body.
                HTTPUtils.DeleteRequest<MsgListRequestResult>("messages/pocket/" + ((jsonPocketItem)this.tdgPocket.RowSelection.SelectedItems[0]).message_id.ToString() + "/drop", null);
            }
            catch (Exception ex)
            {
                InfoWindow w = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
                {
                    MsgContent = ex.Message,
                    MsgCaption = "Ошибка",
                    Title = "Телеграммы"
                };
                w.ShowDialog(this);
                return;
            }
            // Reloads the pocket from the server only after a successful delete, so the grid
            // reflects what remains; the passed sender and args are not read.
            btnPocketShow_Click(sender, args);
        }

        private void btnAdvClear_Click(object sender, RoutedEventArgs e)
        {
            // Index -1 clears a selection instead of picking the first item.
            cmbAdvDest.SelectedIndex = -1;
            cmbAdvService.SelectedIndex = -1;
            cmbAdvRubric.SelectedIndex = -1;
            lbAdvRelease.SelectedIndex = -1;
            txtAdvText.Text = "";
            txtAdvNote.Text = "";
        }

        private void acbFindName_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Avalonia.Input.Key.Enter:
                    // Enter in the search box runs the same search as the button; the handler gets
                    // null event args.
                    btnFindLocation_Click(sender, null);
                    break;

            }
        }

        private void lbKindAvailable_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Avalonia.Input.Key.Enter:
                    // Enter does what a double tap does, and focus goes back to the available list
                    // so the keyboard can pick further items.
                    lbKindAvailable_DoubleTapped(sender, null);
                    lbKindAvailable.Focus();
                    break;

            }
        }

        private void lbKindSelected_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Avalonia.Input.Key.Enter:
                    lbKindSelected_DoubleTapped(sender, null);
                    // After a removal by Enter, focus moves to the available list, not the
                    // selected one.
                    lbKindAvailable.Focus();
                    break;

            }

        }

        private void PopulateTariffs()
        {
            // There is no try block here, so a failed request throws to whoever called this
            // method.
            var tariffs = HTTPUtils.GetRequest<List<TeltaLin.Models.json.jsonTarif>>("tariffs", "");
            // Both lists come from one request, split by msgtype id, and each starts with its
            // first entry selected.
            this.lbTlxTarifNames.ItemsSource = tariffs.Where(x => x.msgtype.id == 1);
            this.lbTlxTarifNames.SelectedIndex = 0;
            this.lbAdTarifNames.ItemsSource = tariffs.Where(x => x.msgtype.id == 2);
            this.lbAdTarifNames.SelectedIndex = 0;
        }



    }
}
