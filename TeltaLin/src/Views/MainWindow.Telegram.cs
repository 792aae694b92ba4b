/*
 * Runs the telegram side of the main window, with every request going through HTTPUtils. BeginCall
 * opens a call on the server and fills the caller fields and restriction panels from the reply,
 * and DropCall completes the call and clears them. A town lookup sets townId and loads that town's
 * tariff, its required kinds (the categories), its optional kinds and its services. The category
 * plus the options picked in order must equal one service's kind list, which becomes
 * selectedTlxService and is sent when the telegram is created. The payment-queue handlers fetch or
 * drop the message of the first selected row.
 */
using Avalonia.Controls;
using System;
using Avalonia.Interactivity;
using Avalonia.Threading;
using System.Collections.Generic;
using Avalonia.Layout;
using Avalonia.Media;
using System.Diagnostics;
using TeltaLin.DAO;
using DynamicData;
using TeltaLin.Models.json;
using Avalonia.Controls.Primitives;

using Avalonia.Controls.Chrome;
using System.Linq;
using TeltaLin.Models.Oper;
using Avalonia.Controls.Documents;
using static TeltaLin.Models.json.MsgListRequestResult;
using System.Timers;
using Avalonia.Input;
using Avalonia.Controls.Selection;


namespace TeltaLin.Views;

public partial class MainWindow : Window
{
    /// <summary>
    /// Opens a call from the phone, contract and region fields, then replaces them with the
    /// server's data and unlocks the telex tab.
    /// </summary>
    private void BeginCall(string phone)
    {
        // Masked phone fields are reduced to what was typed. Characters of the mask other than '0'
        // are removed, and so are unfilled '_' slots. With mask "(000) 000-00-00", "(495)
        // 123-45-67" becomes "4951234567". No selected region sends a null regionId.
        jsonCallCreate query = new jsonCallCreate
        {
            aonPhone = new string(txtAonPhone.Text.Where(x => !txtAonPhone.Mask.Replace("0", "").Contains(x)).ToArray()).Replace("_", ""),
            callPhone = new string(txtOperPhone.Text.Where(x => !txtOperPhone.Mask.Replace("0", "").Contains(x)).ToArray()).Replace("_", ""),
            contractNumber = txtDogovor.Text.Trim(),
            regionId = cmbRegions.SelectedItem == null ? null : (cmbRegions.SelectedItem as jsonRegion).id
        };
        // On failure the error dialog is shown without waiting, and the method returns with the
        // fields and currentCallInfo left unchanged.
        try
        {
            currentCallInfo = HTTPUtils.PostRequest<jsonCall>("calls/create", query);
        }
        catch (Exception ex)
        {
            InfoWindow infoWindow = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = ex.Message,
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            infoWindow.ShowDialog(this);
            return;
        }
        // Past this point currentCallInfo holds the server's view of the call, and the form is
        // rewritten from it, including the phone fields just sent.
        txtAonPhone.Text = currentCallInfo.aonPhone;
        txtOperPhone.Text = currentCallInfo.callPhone;
        txtPayPhone.Text = currentCallInfo.payPhone;
        txtINN.Text = currentCallInfo.inn;
        txtJAddress.Text = currentCallInfo.jAddress;
        txtKPP.Text = currentCallInfo.kpp;
        txtName.Text = currentCallInfo.name;
        txtPAddress.Text = currentCallInfo.address;
        txtAbonent.Text = currentCallInfo.name;
        txtPayMethod.Text = currentCallInfo.favance ? "АВАНС" : "КРЕДИТ";
        txtCurrCall.Text = txtOperPhone.Text;
        tiAdvert.IsEnabled = true;
        tlxPermission.IsVisible = false;
        advPermission.IsVisible = false;
        // Type 1 restrictions only show the telex panel. Type 2 restrictions also disable the
        // advert tab. An entry with an empty restriction text shows no panel.
        if (currentCallInfo.restrictions.Where(x => x.msgTypeId == 1 && x.restriction != "").Count() > 0)
        {
            tlxPermission.IsVisible = true;
            txtTlxRestriction.Text = "Лимит: \r\n" +
                       "Причина запрета: " + currentCallInfo.restrictions.First(x => x.msgTypeId == 1).restriction + "\r\n";

        }
        if (currentCallInfo.restrictions.Where(x => x.msgTypeId == 2 && x.restriction != "").Count() > 0)
        {
            advPermission.IsVisible = true;
            txtAdvRestriction.Text = "Лимит: \r\n" +
                       "Причина запрета: " + currentCallInfo.restrictions.First(x => x.msgTypeId == 2).restriction + "\r\n";
            tiAdvert.IsEnabled = false;
        }
        // Reselects the region the server returned. When no item has that id, FirstOrDefault
        // yields null and the combo ends with no selection.
        cmbRegions.SelectedItem = cmbRegions.ItemsSource.Cast<jsonRegion>().FirstOrDefault(x => x.id == currentCallInfo.regionId);
        tiTelex.IsEnabled = true;

        // A null RowSelection makes the comparison false, so editing stays off until a queue row
        // is selected.
        btnQueueEdit.IsEnabled = tdgQueue.RowSelection?.Count > 0;
        btnCallClear.IsVisible = true;

        // An empty message id makes the next create post a new message rather than update
        // currentMessage.
        txtMessageId.Text = "";
    }
    /// <summary>
    /// Completes the current call on the server and resets the call form to its empty state.
    /// </summary>
    private void DropCall()
    {
        try
        {
            // On failure the method returns before clearing, so the call data stays on screen.
            HTTPUtils.PutRequest("calls/complete", null);

        }
        catch (Exception ex)
        {
            InfoWindow infoWindow = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = ex.Message,
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            infoWindow.ShowDialog(this);
            return;
        }
        currentCallInfo = null;
        txtCurrCall.Text = "";
        txtName.Text = "";
        txtOperPhone.Text = "";
        txtAonPhone.Text = "";
        txtPayPhone.Text = "";
        txtDogovor.Text = "";
        txtPAddress.Text = "";
        txtJAddress.Text = "";
        txtAbonentNote.Text = "";
        txtINN.Text = "";
        txtKPP.Text = "";
        tlxPermission.IsVisible = false;
        txtTlxRestriction.Text = "";
        advPermission.IsVisible = false;
        txtAdvRestriction.Text = "";
        txtAbonent.Text = "";
        txtPayMethod.Text = "";
        btnQueueEdit.IsEnabled = false;
        btnCallClear.IsVisible = false;
        tiTelex.IsEnabled = false;
        // Resetting townId means a new location lookup is needed before a telegram can be
        // addressed.
        townId = 0;
    }
    /// <summary>
    /// Resolves a town id from the search box, asking the user to choose when the search is not
    /// decisive, then loads that town's telegram data.
    /// </summary>
    public async void btnFindLocation_Click(object sender, RoutedEventArgs args)
    {
        townId = 0;
        var foundTowns = new List<jsonTown>();
        try
        {
            // A selected suggestion is searched by its own name, and free text is searched as
            // typed. An empty search skips the request and leaves the list empty.
            if (acbFindName.SearchText.Trim() != "")
            {
                if (acbFindName.SelectedItem == null)
                    foundTowns = HTTPUtils.GetRequest<List<jsonTown>>(@"locations/towns", @"name=" + acbFindName.Text.Trim());
                else
                    foundTowns = HTTPUtils.GetRequest<List<jsonTown>>(@"locations/towns", @"name=" + (acbFindName.SelectedItem as jsonTown).name);
            }
        }
        catch (Exception ex)
        {
            await InfoWindow.ShowError(this, ex);
            return;
        }
        // Only a single hit is taken directly. No hit or several hits leave townId at 0 and open
        // the selector.
        if (foundTowns.Count == 1)
            townId = foundTowns[0].id;
        if (townId == 0)
        {
            var tsw = new TownSelectorWindow(acbFindName.Text);
            await tsw.ShowDialog(this);
            // A selector result of 0 means no town was chosen, so nothing is loaded and townId
            // stays 0.
            if (tsw.intSelectedId == 0)
                return;
            townId = tsw.intSelectedId;
        }
        PrepareDataForTelegram(townId);

    }
    /// <summary>
    /// Loads the tariff of the given town and builds the category, option and service lists that
    /// the kind pickers work from, then shows the town's details.
    /// </summary>
    public void PrepareDataForTelegram(int townId)
    {
        try
        {
            // The grid is enabled before any request, so it stays enabled if a later request
            // fails.
            TelexContentGrid.IsEnabled = true;
            jsonTarif jtarif = HTTPUtils.GetRequest<jsonTarif>(@"/tariffs/towns/" + townId.ToString(), "");
            // Required kinds become the categories offered in cmbTlxCategory.
            var kindReqResult = HTTPUtils.GetRequest<List<jsonKindReq>>(@"/bill/svckinds/tariff/" + jtarif.id.ToString() + "/required", "");
            tlxCategory = new List<KindReq>();
            foreach (var item in kindReqResult)
            {
                tlxCategory.Add(new KindReq
                {
                    f_notification = item.fnotification,
                    f_printcopy = item.fprintcopy,
                    f_serve = item.fserve,
                    name = item.name,
                    svckind_id = item.id
                });
            };
            // Optional kinds become tlxOptionsList, the pool that the available-options list is
            // filtered from.
            kindReqResult = HTTPUtils.GetRequest<List<jsonKindReq>>(@"/bill/svckinds/tariff/" + jtarif.id.ToString() + "/optional", "");
            tlxOptionsList = new List<KindReq>();
            foreach (var item in kindReqResult)
            {
                tlxOptionsList.Add(new KindReq
                {
                    f_notification = item.fnotification,
                    f_printcopy = item.fprintcopy,
                    f_serve = item.fserve,
                    name = item.name,
                    svckind_id = item.id
                });
            };
            tlxServices = new List<TlxService>();
            var serviceResult = HTTPUtils.GetRequest<List<jsonTlxService>>(@"/bill/services/tariff/" + jtarif.id.ToString(), "");
            serviceResult = HTTPUtils.GetRequest<List<jsonTlxService>>(@"/bill/services/tariff/" + jtarif.id.ToString(), "");
            foreach (var item in serviceResult)
            {
                var tmp = new TlxService
                {
                    end_label = item.endLabel,
                    name = item.name,
                    start_label = item.startLabel,
                    service_id = item.id
                };
                // Each service keeps its kind ids twice: as a comma-joined string for whole-list
                // comparisons, and as a list for membership tests.
                tmp.strkinds = string.Join(",", item.svcKinds.Select(x => x.id));
                tmp.intKindList = item.svcKinds.Select(x => x.id).ToList();
                tlxServices.Add(tmp);
            };
            // The combo's Tag carries the tariff id for later use.
            cmbTlxCategory.Tag = jtarif.id;
            if (tlxCategory.Count > 0)
            {
                cmbTlxCategory.ItemsSource = tlxCategory;
                // With the default service listed exactly once, the category whose id string
                // equals that service's kind string is selected. Kinds [4] select category 4,
                // while kinds [4,9] match no category and leave SelectedItem null. Otherwise the
                // first category is selected.
                if (serviceResult.Count(x => x.id == jtarif.defService.id) != 1)
                    cmbTlxCategory.SelectedIndex = 0;
                else
                    cmbTlxCategory.SelectedItem = tlxCategory.Find(x => x.svckind_id.ToString() == tlxServices.Find(i => i.service_id == jtarif.defService.id).strkinds);
            }
            // Only the first town returned for the id is used.
            var tmtown = HTTPUtils.GetRequest<List<jsonTown>>(@"locations/towns", "id=" + townId.ToString())[0];
            txtTownName.Text = tmtown.name;
            txtTownAttr.Text = tmtown.attr;
            txtTownCountry.Text = tmtown.countryName;
            txtTownRegion.Text = tmtown.district;
            if (tmtown.tg == 1)
                txtTG.Text = "ТГ";
            else
                txtTG.Text = "";
            txtTownNote.Text = tmtown.note;
            txtTownProvince.Text = tmtown.provinceName;
            // The upper-case comparison means any casing of the country name hides the warning.
            txtTlxWarning.IsVisible = txtTownCountry.Text.ToUpper() != "РОССИЯ";
            // The code is telexHi followed directly by telexLo when it exists: 12 and 3 give
            // "123", and 12 with no low part gives "12".
            txtTlxCode.Text = jtarif.telexHi.ToString() + (jtarif.telexLo == null ? "" : jtarif.telexLo.ToString());
        }
        catch (Exception ex)
        {
            InfoWindow infoWindow = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = ex.Message,
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            infoWindow.ShowDialog(this);
            return;
        }
    }

    /// <summary>
    /// Picking a category discards any options chosen before, so the pickers restart from the bare
    /// category.
    /// </summary>
    public void cmbTlxCategory_SelectionChanged(object sender, SelectionChangedEventArgs args)
    {
        if (cmbTlxCategory.SelectedItem == null)
            return;
        string catText = (cmbTlxCategory.SelectedItem as KindReq).name;
        string catId = (cmbTlxCategory.SelectedItem as KindReq).svckind_id.ToString();
        // A service matches when its kind list holds the category id but is not that id alone, so
        // only combinations built on this category offer options. Ids are compared whole: with
        // category 1, a list of 12 and 15 does not count.
        var tmp = tlxServices.Where(x => x.strkinds != catId && x.intKindList.Contains((cmbTlxCategory.SelectedItem as KindReq).svckind_id)).ToList();
        // Fresh collections are created here and rebound to both list boxes further down, which is
        // what clears the lists on screen.
        availableKinds = [];
        selectedKinds = [];
        selectedTlxService = null;
        var serviceKindIds = tmp.SelectMany(x => x.intKindList).ToList();
        foreach (var item in tlxOptionsList)
        {
            // An option is offered when its id stands whole in a matching service's kind list, so
            // option 5 is not offered for a list that holds only 15.
            if (serviceKindIds.Contains(item.svckind_id))
                availableKinds.Add(item);
        }
        lbKindSelected.ItemsSource = selectedKinds;
        lbKindAvailable.ItemsSource = availableKinds;
        // With no option chosen, no delivery, receipt or copy input applies.
        txtDelivery.IsEnabled = false;
        txtReceipt.IsEnabled = false;
        cmbCopy.IsEnabled = false;
    }

    /// <summary>
    /// Tries to add the tapped option. ShowAvailableKinds validates the new set, and an invalid set
    /// is rolled back at once.
    /// </summary>
    private void lbKindAvailable_DoubleTapped(object sender, TappedEventArgs e)
    {
        if (lbKindAvailable.SelectedItem == null)
            return;
        var selItem = lbKindAvailable.SelectedItem as KindReq;
        if (selItem != null)
        {
            selectedKinds.Add(selItem);
            if (!ShowAvailableKinds(selItem))
                selectedKinds.Remove(selItem);
        }
    }

    /// <summary>
    /// Checks whether the category plus selectedKinds form exactly one service's kind list, sets
    /// selectedTlxService to it, and offers only options that keep the set within some service.
    /// </summary>
    private bool ShowAvailableKinds(KindReq aKind)
    {
        availableKinds = [];
        string catId = (cmbTlxCategory.SelectedItem as KindReq).svckind_id.ToString();
        // The substring test is only a coarse filter. A service stays in play only if the
        // whole-element check below finds every current id in its split list.
        var tmp = tlxServices.Where(x => x.strkinds != catId && x.strkinds.Contains(catId)).ToList();
        var tmpServices = new List<TlxService>();
        var currentKinds = new List<string>();
        currentKinds.Add(catId);
         currentKinds.AddRange(selectedKinds.Select(item => item.svckind_id.ToString()));
        // Both sides are sorted as strings, so "10" comes before "2". The ordering is still
        // consistent, and equal sets compare equal.
        currentKinds.Sort();
        var lastTlxService = selectedTlxService;
        selectedTlxService = null;
        foreach (var item in tmp)
        {
            var tmp1 = item.strkinds.Split(',').ToList();
            tmp1.Sort();
            // Services holding every current kind are supersets, and the options they add are what
            // can still be offered.
            if (currentKinds.All(i => tmp1.Contains(i)))
                tmpServices.Add(item);
            
            // An exact match is the sellable service. Category 2 with option 7 gives ["2","7"],
            // which matches a service of "7,2" but not one of "2,7,9".
            if (currentKinds.Count==tmp1.Count && currentKinds.SequenceEqual(tmp1))
            {
                Debug.WriteLine("selectedTlxService: " +item.name);
                selectedTlxService = item;
            }
        }
        // No exact match means the current set of kinds is not a sellable service, so the caller
        // rolls back the kind it just added and the service of the kinds before it stays selected.
        if (selectedTlxService == null)
        {
            selectedTlxService = lastTlxService;
            InfoWindow infoWindow1 = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Stop)
            {
                MsgContent = "Недопустимая комбинация услуг.",
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            infoWindow1.ShowDialog(this);
            return false;
        }

        // Offers the options of every superset service except those already chosen. The category
        // itself is not excluded here.
        var serviceKindIds = tmpServices.SelectMany(item => item.intKindList).ToList();
        var selLine = selectedKinds.Select(item => item.svckind_id).ToList();
        foreach (var item in tlxOptionsList)
        {
            if (serviceKindIds.Contains(item.svckind_id) && !selLine.Contains(item.svckind_id))
                availableKinds.Add(item);
        }
        // On the failure path above this rebind is skipped, so the list box keeps showing its
        // previous options.
        lbKindAvailable.ItemsSource = availableKinds;
        // The delivery, receipt and copy inputs are enabled only when some chosen kind requires
        // serving, a notification or a printed copy.
        txtDelivery.IsEnabled = selectedKinds.Count(x => x.f_serve) > 0;
        txtReceipt.IsEnabled = selectedKinds.Count(x => x.f_notification) > 0;
        cmbCopy.IsEnabled = selectedKinds.Count(x => x.f_printcopy) > 0;
        return true;
    }
    /// <summary>
    /// Removes the tapped option together with every option chosen after it, since each later
    /// choice was validated against the earlier ones.
    /// </summary>
    private void lbKindSelected_DoubleTapped(object sender, TappedEventArgs e)
    {
        if (lbKindSelected.SelectedItem == null)
            return;
        var selItem = lbKindSelected.SelectedItem as KindReq;
        if (selItem != null)
        {
            // Truncates the ordered list from the tapped position. With [A,B,C] and B tapped, ind
            // is 1 and qty is 2, so C and then B are removed, leaving [A].
            int ind = selectedKinds.IndexOf(selItem);
            int qty = selectedKinds.Count - ind;
            for (int i = 0; i < qty; i++)
                selectedKinds.Remove(selectedKinds.Last());
            // The Tag is rebuilt as the category name followed by "#name" for each kept option, as
            // in "Category#A".
            lbKindSelected.Tag = (cmbTlxCategory.SelectedItem as KindReq).name;
            foreach (var item in selectedKinds)
                lbKindSelected.Tag += "#" + item.name;
            // The remaining prefix passed validation when it was built and is checked again to
            // restore its service and options. An empty list falls back to the category reset.
            if (selectedKinds.Count > 0)
                ShowAvailableKinds(selectedKinds.Last());
            else
                cmbTlxCategory_SelectionChanged(sender, null);
        }
    }
    /// <summary>
    /// Posts the telegram with the chosen service and upper-cased form text, then opens the review
    /// window on the server's reply.
    /// </summary>
    public async void btnCreateTlx_click(object sender, RoutedEventArgs args)
    {
        // With no option chosen, the service is looked up by the category's name.
        if (selectedTlxService==null)
 
        {
            selectedTlxService=tlxServices.Find(x => x.name == (cmbTlxCategory.SelectedItem as KindReq).name);
        }
        var query = new jsonMsgUpdateRequest
        {
            id = null,
            msgText = txtTlxText.Text == null ? "" : txtTlxText.Text.ToUpper(),

            serviceId = selectedTlxService.service_id,
            note = txtTlxNote.Text == null ? "" : txtTlxNote.Text.ToUpper(),
            notification = txtReceipt.Text == null ? "" : txtReceipt.Text.ToUpper(),
            serialNo = null,
            copyDestId = null,
            fsendRequest = false
        };
        // A non-empty message id turns the post into an update of currentMessage. Otherwise id
        // stays null and a new message is created.
        if (txtMessageId.Text != "")
            query.id = currentMessage.id;
        query.telex = new TeltaLin.Models.json.Telex();
        query.telex.addressee = txtAddressee.Text == null ? "" : txtAddressee.Text.ToUpper();
        query.telex.postEnd = txtPostCode.Text == null ? "" : txtPostCode.Text.ToUpper();
        query.telex.serveDate = string.IsNullOrEmpty(txtDelivery.Text) ? "" : txtDelivery.Text.ToUpper();
        query.telex.sign = txtSignedBy.Text == null ? "" : txtSignedBy.Text.ToUpper();
        query.telex.street = txtAddress.Text == null ? "" : txtAddress.Text.ToUpper();
        query.telex.tlindex = txtTlxCode.Text == null ? "" : txtTlxCode.Text.ToUpper();
        query.telex.townId = townId;
        query.telex.tlgplaceNo = 0;

        jsonMessage jreq;
        try
        {
            jreq = HTTPUtils.PostRequest<jsonMessage>(@"messages", query);
        }
        catch (Exception ex)
        {
            InfoWindow errorwindow = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = ex.Message,
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            errorwindow.ShowDialog(this);
            return;
        }
        // The id is cleared whatever the review outcome, so the next create posts a new message.
        txtMessageId.Text = "";
        Window newWindow = new WindowTlxReview(jreq);
        var dialogResult = await newWindow.ShowDialog<string>(this);

        // The form is cleared only on an "OK" result. The telex code goes too, and it is refilled
        // only by a new location lookup through PrepareDataForTelegram.
        if (dialogResult == "OK")
        {
            txtTlxText.Text = "";
            txtAddressee.Text = "";
            txtAddress.Text = "";
            txtPostCode.Text = "";
            txtTlxCode.Text = "";
            txtDelivery.Text = "";
            txtReceipt.Text = "";
            txtTlxNote.Text = "";
            txtSignedBy.Text = "";
        }
    }


    private async void btnPayQueueSend_Click(object sender, RoutedEventArgs args)
    {
        // Acts on the first selected row of the payment queue.
        jsonMessage jreq;
        try
        {
            // Reading the selection sits inside the try, so a failure there, like a failed
            // request, ends in the error window.
            jreq = HTTPUtils.GetRequest<jsonMessage>(@"messages/"+(tdgPayQueue.RowSelection.SelectedItems[0] as jsonPayQueueItem).message_id.ToString(), "");
        }
        catch (Exception ex)
        {
            await InfoWindow.ShowError(this, ex);
            return;
        }
        Window newWindow = new WindowTlxReview(jreq);
        var dialogResult = await newWindow.ShowDialog<string>(this);
        // An "OK" from review re-runs btnPayQueueShow_Click with the same sender and args.
        if (dialogResult == "OK") btnPayQueueShow_Click(sender, args);
    }
    /// <summary>
    /// Drops the payment of the first selected queue row. Any failure, including one in the
    /// refresh, shows an error dialog without waiting.
    /// </summary>
    private void btnPayQueueDelete_Click(object sender, RoutedEventArgs args)
    {
        try {
            // The refresh sits inside the try after the delete, so it runs only when the delete
            // request succeeded.
            HTTPUtils.DeleteRequest<MsgListRequestResult>("messages/payment/" + (tdgPayQueue.RowSelection.SelectedItems[0] as jsonPayQueueItem).message_id.ToString() + "/drop", null);
            btnPayQueueShow_Click(sender, args);
        }
        catch (Exception ex)
        {
            InfoWindow infoWindow = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = ex.Message,
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            infoWindow.ShowDialog(this);
        }
    }
}
