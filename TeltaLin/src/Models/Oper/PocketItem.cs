/*
 * Flat pocket row: chunk, parent and message ids, message type, place and serial numbers, channel
 * and index strings, tariff, creation time, text, header, the forward flag and the operator. It
 * matches jsonPocketItem, except that serial_no is non-nullable here and chunk_text and chunks are
 * absent.
 */
using System;

namespace TeltaLin.Models.Oper {
    public class PocketItem {
        public Int32 chunk_id { get; set; }
        public Int32 parent_id { get; set; }
        public Int32 message_id { get; set; }
        public Int32 msgtype_id { get; set; }
        public Int32 i_tlgplace_no { get; set; }
        public Int32 serial_no { get; set; }
        public string tlg_channell { get; set; }
        public string tlindex { get; set; }
        public Int32 tarif_id { get; set; }
        public string tarif_name { get; set; }
        public DateTime created { get; set; }
        public string full_text { get; set; }
        public string header { get; set; }
        public Int32 f_forward { get; set; }
        public Int32 operator_id { get; set; }
    }
}
