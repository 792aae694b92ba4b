/*
 * Shows a message for review and lets the user send or cancel it. When the window opens, message
 * states 2 and 10 fill the text boxes from the message's chunks, notification and note, and the
 * charges grid is bound in every state. Send posts a state-specific request and closes with "OK".
 * Cancel closes with "Cancel".
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System.Collections.Generic;
using System.Linq;
using TeltaLin.DAO;
using static TeltaLin.Models.json.MsgListRequestResult;
using TeltaLin.Models.Oper;

namespace TeltaLin.Views
{
    public partial class WindowTlxReview : Window
    {
        private jsonMessage _msg;
        List<Charge> charges = new List<Charge>();

        public WindowTlxReview()
        {
            InitializeComponent();
        }

        public WindowTlxReview(jsonMessage msg)
        {
            InitializeComponent();
            _msg = msg;
        }

        public void WindowTlxReview_opened(object sender, System.EventArgs args)
        {
            // Returns in the designer previewer before _msg is read.
            if (Avalonia.Controls.Design.IsDesignMode) return;
            
            switch (_msg.state.state.id)
            {
                case 2:
                    // Each chunk's text gets a CRLF and a dashed line after it, so two chunks give
                    // two separators, with the last one trailing.
                    foreach (var t in _msg.chunks)
                        txtTlxText.Text += t.fullText + "\r\n-----------------------------------------\r\n";
                    txtReceipt.Text = _msg.notification;
                    txtTlxNote.Text = _msg.note;
                    // The count is the sum of the chunks' words: chunks of 12 and 8 words show 20.
                    txtWordCount.Text = "Количество тарифицированных слов: " + _msg.chunks.Sum((x) => x.words);
                    break;
                case 10:
                    foreach (var t in _msg.chunks)
                        txtTlxText.Text += t.fullText + "\r\n-----------------------------------------\r\n";
                    txtReceipt.Text = _msg.notification;
                    txtTlxNote.Text = _msg.note;
                    txtWordCount.Text = "Количество тарифицированных слов: " + _msg.chunks.Sum((x) => x.words);
                    break;
            }

            // This is bound for any state id, while ids other than 2 and 10 leave the text boxes
            // empty.
            dgCharges.ItemsSource = _msg.bill_charge_details;
        }

        public void btnSendTlx_click(object sender, RoutedEventArgs args)
        {
            switch (_msg.state.state.id)
            {
                case 2:
                    // A state-2 message with no id is saved through an endpoint that takes no
                    // message id.
                    if (!_msg.id.HasValue)
                    {
                        HTTPUtils.PostRequest("messages/current/save", null);
                    }
                    else
                    {
                    }
                    break;
                case 10:
                    // A message with id 57 posts to messages/payment/57/send.
                    HTTPUtils.PostRequest(System.String.Format("messages/payment/{0}/send", _msg.id.ToString()), null);

                    break;
            }
            
            // The window closes with "OK" in every state, including states that posted nothing.
            Close("OK");
        }
        public void btnCancel_click(object sender, RoutedEventArgs args)
        {
            switch (_msg.state.state.id)
            {
                case 2:
                    break;
                case 10:
                    break;
            }
            Close("Cancel");
        }
    }

}
